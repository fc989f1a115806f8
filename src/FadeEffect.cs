/*
 * Slides a GUITexture sideways as a scene transition, and one instance survives scene loads. On
 * Awake and after each level load it slides from its starting inset x (centerX) to -centerX.
 * StartSwipeInAnimation slides it from 3 times centerX back to centerX and then runs a supplied
 * callback. With a starting x of 100, the left end is -100 and the right end is 300.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour {
	public static FadeEffect Instance = null;
	public delegate void LevelLoadFunction();		//Delegate for handling FadeOut Function Declarations in other scripts 
	public float duration = 1;		//How long will the Fade animation take

	GUITexture tex;

	Rect startInset;
	float leftX;
	float centerX;
	float rightX;

	LevelLoadFunction levelLoadFunc = null;

	void Awake(){
		if(FadeEffect.Instance){
			Destroy(gameObject);
			return;
		} else {
			FadeEffect.Instance = this;
		}

		DontDestroyOnLoad (gameObject);
		tex = this.guiTexture;
		tex.enabled = true;
		startInset = tex.pixelInset;
		centerX = startInset.x;
		leftX = -centerX;
		rightX = 3 * centerX;

		StartSwipeOutAnimation();
	}

	private void OnInterpolationStep(Vector3 v, float pctg){
		Rect r = tex.pixelInset;
		r.x = v.x;
		tex.pixelInset = r;
	}

	private void OnSwipeIn(Vector3 v, float pctg){
		this.OnInterpolationStep(v, pctg);
		// The callback runs only on the step reported as complete and is then cleared, so it
		// cannot run twice.
		if(pctg == 1){
			if(levelLoadFunc != null){
				levelLoadFunc();
				levelLoadFunc = null;
			}
		}
	}

	private void OnLevelWasLoaded(int level) {
		// Only the surviving singleton restarts the swipe, so a duplicate destroyed in Awake does
		// nothing.
		if(this.GetInstanceID() == Instance.GetInstanceID()){
			this.StartSwipeOutAnimation();
		}
	}

	public void StartSwipeOutAnimation(){
		Vector3 start = new Vector3(centerX, 0);
		Vector3 end = new Vector3(leftX, 0);

		this.OnInterpolationStep(start, 0);
		Interpolator.Interpolate(start, end, duration, OnInterpolationStep);
	}

	public void StartSwipeInAnimation(LevelLoadFunction onAnimationCompleteHandler){
		levelLoadFunc = onAnimationCompleteHandler;
		Vector3 start = new Vector3(rightX, 0);
		Vector3 end = new Vector3(centerX, 0);
		
		this.OnInterpolationStep(start, 0);
		Interpolator.Interpolate(start, end, duration, OnSwipeIn);
	}
}
