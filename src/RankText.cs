/*
 * Hides the four text fields of a ranking row whenever its y leaves the fixed band between minY
 * and maxY, and shows them again inside it. The getter reads only the name field, and SetActive
 * runs only when visibility changes.
 */
using UnityEngine;

public class RankText : MonoBehaviour {
	const float maxY = 7.81629f;
	const float minY = -7.381832f;

	public tk2dTextMesh name;
	public tk2dTextMesh pos;
	public tk2dTextMesh score;
	public tk2dTextMesh date;

	void Update() {
		if (IsOutOfSight()) {
			if (ChildrenVisible) ChildrenVisible = false;
		} else {
			if (!ChildrenVisible) ChildrenVisible = true;
		}
	}

	bool ChildrenVisible {
		get {
			return name.gameObject.activeSelf;
		}
		set {
			name.gameObject.SetActive(value);
			pos.gameObject.SetActive(value);
			score.gameObject.SetActive(value);
			date.gameObject.SetActive(value);
		}
	}

	bool IsOutOfSight() {
		Vector3 pos = transform.position;
		return pos.y > maxY || pos.y < minY;
	}
}
