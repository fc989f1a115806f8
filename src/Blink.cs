/*
 * Pulses the alpha of the tk2dTextMesh on this object between 0 and 1. Each frame it reverses
 * direction at either end and commits the mesh so the new colour shows.
 */
using UnityEngine;

public class Blink : MonoBehaviour {
	
	private tk2dTextMesh image;
	
	private bool fadeIn;
	
	public float fadeSpeed;
	
	private float currentAlpha;
	
	// Use this for initialization
	void Start () {
		image = GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Both fields start at their defaults, so the first frame clamps alpha to 0 and switches
		// to fading in.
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
		image.color = new Color(1f, 1f, 1f, currentAlpha);
		image.Commit();
	}
}
