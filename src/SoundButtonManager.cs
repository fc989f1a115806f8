/*
 * Keeps a tk2dButton's sprites in step with SoundManager's mute state and points the button at the
 * SoundManager object. Start and Update choose the on or off sprite names from the assigned Sprite
 * assets. After a level load, a coroutine waits 0.1 s, targets the button again and redraws its up
 * sprite.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(tk2dButton))]
public class SoundButtonManager : MonoBehaviour {

	public Sprite soundOn;
	public Sprite soundOnClicked;
	public Sprite soundOff;
	public Sprite soundOffClicked;
	
	public tk2dButton mySprite;
	
	void Start(){
		// Targeting the SoundManager object sends button presses there, so SoundManager.instance
		// must already exist when this Start runs.
		gameObject.GetComponent<tk2dButton>().targetObject = SoundManager.instance.gameObject;
		
		mySprite = GetComponent<tk2dButton>();
		if(SoundManager.instance.isMuted){
			// Each Sprite asset's name is used as a tk2d sprite name, so the names must match
			// entries the button can look up.
			mySprite.buttonDownSprite = soundOffClicked.name;
			mySprite.buttonUpSprite = soundOff.name;
			mySprite.buttonPressedSprite = soundOffClicked.name;
			mySprite.UpdateSpriteIds();
		} else {
			mySprite.buttonDownSprite = soundOnClicked.name;
			mySprite.buttonUpSprite = soundOn.name;
			mySprite.buttonPressedSprite = soundOnClicked.name;
			mySprite.UpdateSpriteIds();
		}
	}
	
	public IEnumerator OnLevelWasLoaded(int level){
		yield return new WaitForSeconds(0.1f);
		
		gameObject.GetComponent<tk2dButton>().targetObject = SoundManager.instance.gameObject;
		
		mySprite = GetComponent<tk2dButton>();
		if(SoundManager.instance.isMuted){
			mySprite.buttonDownSprite = soundOffClicked.name;
			mySprite.buttonUpSprite = soundOff.name;
			mySprite.buttonPressedSprite = soundOffClicked.name;
			mySprite.UpdateSpriteIds();
		} else {
			mySprite.buttonDownSprite = soundOnClicked.name;
			mySprite.buttonUpSprite = soundOn.name;
			mySprite.buttonPressedSprite = soundOnClicked.name;
			mySprite.UpdateSpriteIds();
		}
		
		// SetSprite applies the up sprite immediately, instead of waiting for the button to change
		// state.
		GetComponent<tk2dSprite>().SetSprite(mySprite.buttonUpSprite);
	}
	
	public void UpdateButtons(){
	
	}
	
	void Update(){
		// Because this runs every frame, a mute toggled anywhere changes the icon on the next
		// frame, and the sprite ids are refreshed each time.
		if(SoundManager.instance.isMuted){
			mySprite.buttonDownSprite = soundOffClicked.name;
			mySprite.buttonUpSprite = soundOff.name;
			mySprite.buttonPressedSprite = soundOffClicked.name;
			mySprite.UpdateSpriteIds();
		} else {
			mySprite.buttonDownSprite = soundOnClicked.name;
			mySprite.buttonUpSprite = soundOn.name;
			mySprite.buttonPressedSprite = soundOnClicked.name;
			mySprite.UpdateSpriteIds();
		}
	}
}
