/*
 * Fades the sprite's alpha from 0 to 1 over a given duration, with iTween calling SetColor. Once
 * started, status stays FADING, so later Fade calls do nothing.
 */
using UnityEngine;

[RequireComponent (typeof (SpriteRenderer))]
public class PhaseFade : MonoBehaviour {
	
	private SpriteRenderer myRenderer;
	private float initialAlpha;
	private float finalAlpha = 1f;
	
	private Status status;
	public enum Status{
		IDLE,
		FADING
	}
	
	void Start () {
		myRenderer = GetComponent<SpriteRenderer>();
	}

	public void Fade(float duration){
		if(status != Status.IDLE){
			return;
		}
		
		status = Status.FADING;
		iTween.ValueTo(gameObject,iTween.Hash("from", 0f, "to", 1f, "time", duration, "easetype", iTween.EaseType.linear, "onupdate", "SetColor"));		
	}
	
	public void SetColor(float alpha){
		// Only alpha changes, so the sprite's RGB is kept.
		Color col = myRenderer.color;
		col.a = alpha;
		myRenderer.color = col;
	}
}
