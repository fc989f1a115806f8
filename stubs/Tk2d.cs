// Stand-in for 2D Toolkit (tk2d): sprites picked by name from a collection, text meshes that show
// their text after Commit, buttons pressed with the left button, and a clip player. A plain
// stand-in written from the scripts' calls; not the toolkit's code.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour {
	/// <summary>The sprite collection: an id is an index into these names.</summary>
	public List<string> collection = new List<string>();
	public int spriteId;

	public int GetSpriteIdByName(string name) { return collection.IndexOf(name); }
	public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }
	public string CurrentSpriteName { get { return spriteId >= 0 && spriteId < collection.Count ? collection[spriteId] : "(none)"; } }
	public Color color { get { return renderer.color; } set { renderer.color = value; } }

	internal override string Shows() { return "sprite=" + CurrentSpriteName; }
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	[SerializeField] string shownText = "";
	[SerializeField] Color shownColor = Color.white;

	/// <summary>Text and colour changes show only after Commit.</summary>
	public void Commit() { shownText = text; shownColor = color; }

	internal override string Shows() { return "text=\"" + shownText + "\" alpha=" + shownColor.a.ToString("0.##"); }
}

/// <summary>Pressed and released with the left button over its collider, it sends its message to targetObject.</summary>
[RequireComponent(typeof(tk2dSprite))]
public class tk2dButton : MonoBehaviour {
	public GameObject targetObject;
	public string messageName = "";
	public string buttonDownSprite = "", buttonUpSprite = "", buttonPressedSprite = "";
	public bool buttonDown;
	int buttonDownSpriteId, buttonUpSpriteId;

	void Start() { UpdateSpriteIds(); }

	public void UpdateSpriteIds() {
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		buttonDownSpriteId = sprite.GetSpriteIdByName(buttonDownSprite);
		buttonUpSpriteId = sprite.GetSpriteIdByName(buttonUpSprite);
		if (!buttonDown) sprite.spriteId = buttonUpSpriteId;
	}

	void Update() {
		RaycastHit hit;
		bool over = collider != null && Camera.main != null && collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1e8f);
		if (!buttonDown && over && Input.GetKeyDown(KeyCode.Mouse0)) {
			buttonDown = true;
			GetComponent<tk2dSprite>().spriteId = buttonDownSpriteId;
		} else if (buttonDown && !Input.GetKey(KeyCode.Mouse0)) {
			buttonDown = false;
			GetComponent<tk2dSprite>().spriteId = buttonUpSpriteId;
			if (over && targetObject) targetObject.SendMessage(messageName);
		}
	}
}

public class tk2dSpriteAnimationClip {
	public string name;
	/// <summary>Seconds that one play of the clip takes.</summary>
	public float length = 1;
	public bool loop;
}

/// <summary>Plays named clips; a one-shot clip stops Playing when its length has passed.</summary>
public class tk2dSpriteAnimator : MonoBehaviour {
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
	/// <summary>Played from the start when set.</summary>
	public string defaultClip;
	tk2dSpriteAnimationClip current;
	float clipTime;
	bool playing;

	public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
	public bool Playing { get { return playing; } }

	void Awake() { if (!string.IsNullOrEmpty(defaultClip)) Play(defaultClip); }

	/// <summary>The clip already playing goes on; another one starts from its beginning.</summary>
	public void Play(string name) {
		if (current != null && current.name == name && playing) return;
		tk2dSpriteAnimationClip clip = clips.Find(c => c.name == name);
		if (clip == null) { Debug.Log("tk2dSpriteAnimator: no clip named " + name); return; }
		current = clip;
		clipTime = 0;
		playing = true;
	}

	void Update() {
		if (!playing || current.loop) return;
		clipTime += Time.deltaTime;
		if (clipTime >= current.length - 0.0001f) playing = false;
	}

	internal override string Shows() { return current == null ? null : "clip=" + current.name + (playing ? "" : "(ended)"); }
}
