/*
 * Pulses the alpha of the SpriteRenderer on this object between 0 and 1 at fadeSpeed per second,
 * reversing direction at either end.
 */
using UnityEngine;

public class BlinkSprite : MonoBehaviour {
	
	private SpriteRenderer image;
	
	private bool fadeIn;
	
	public float fadeSpeed;
	
	private float currentAlpha;
	
	// Use this for initialization
	void Start () {
		image = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(fadeIn){
			currentAlpha += Time.deltaTime * fadeSpeed;
			if(currentAlpha >= 1.0f){
				currentAlpha = 1.0f;
				fadeIn = false;
			}
		} else {
			currentAlpha -= Time.deltaTime * fadeSpeed;
			if(currentAlpha <= 0f){
				currentAlpha = 0f;
				fadeIn = true;
			}
		}
		// The colour is set to white each frame, so any tint already on the renderer is replaced.
		image.color = new Color(1f, 1f, 1f, currentAlpha);
	}
}
