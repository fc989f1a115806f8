/*
 * Shows floating damage text and moves, scales and fades it. Up displays the text and sets the
 * icon on the child DamageEffect, then tweens the object upward and to a scale. iTween fades both
 * through SetColor, and the object is destroyed once the duration ends.
 */
using UnityEngine;

[RequireComponent (typeof (TextMesh))]
public class DamageHud : MonoBehaviour {
	
	public float up;
	public float zoom;
	public float time;

	private Vector3 originalPosition;
	private Vector3 originalScale;

	private Color originalColor;

	private DamageEffect myEffect;
	
	public string text{
		get {return GetComponent<TextMesh>().text;}
		set {GetComponent<TextMesh>().text = value;}
	}
	
	public void Up(string currentText, EffectType myType){
		gameObject.SetActive(true);
		text = currentText;
		myEffect = GetComponentInChildren<DamageEffect>();

		myEffect.SetEffect(myType);
		
		// A zero up or zoom skips that tween and leaves the position or scale unchanged.
		if(up != 0){
			iTween.MoveTo(gameObject,iTween.Hash("position", new Vector3(transform.position.x, transform.position.y + up, transform.position.z), "time", time));
		}
		
		if(zoom != 0){
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3 (zoom, zoom, zoom), "time", time));
		}

		// The fade lasts half the duration, so nothing is visible for the second half. For
		// example, with time 1 the text is invisible by 0.5 s and destroyed at 1 s.
		iTween.ValueTo(gameObject,iTween.Hash("from", 1f, "to", 0f, "time", time/2, "easetype", iTween.EaseType.linear, "onupdate", "SetColor"));
		Invoke("DestroyItSelf", time);
	}
	
	public void DestroyItSelf(){
		Destroy(gameObject);
	}

	/// <summary>
	/// Restores the position and colour captured in Start and hides the object.
	/// </summary>
	public void BackTo(){				
		gameObject.SetActive(false);

		transform.position = originalPosition;
		GetComponent<TextMesh>().color = originalColor;
	}

	public void SetColor(float alpha){
		Color col = originalColor;
		col.a = alpha;
		GetComponent<TextMesh>().color = col;
		
		// myEffect is assigned only in Up, so SetColor depends on Up having run first.
		myEffect.SetColor(alpha);
	}
	
	public void Start(){
		originalPosition = transform.position;
		originalScale = transform.localScale;
		
		originalColor = GetComponent<TextMesh>().color;
	}
}
