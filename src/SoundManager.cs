/*
 * Persistent audio singleton: the first instance survives scene loads, and later copies destroy
 * themselves. It plays menu music in scene 0 and a random main theme in scene 1. Sound effects
 * play once or on a temporary copy of sfxPlayer that fades out. Global mute goes through
 * AudioListener.volume. The music fades in MainScene while the player is clearing a stage or has
 * no life, and in MainMenu while menuFading is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance;

	public List<AudioClip> mainThemes;
	public List<AudioClip> menuThemes;
	public List<AudioClip> sfxs;
	public AudioSource sfxPlayer;

	public bool fadeEffectOn;

	[SerializeField]
	public bool isMuted;
	public bool menuFading;
	private float currentVolume = 1f;
	private float speed = 0.3f;

	void Awake(){
		// DontDestroyOnLoad runs before the duplicate check, so a duplicate is marked as well, but
		// it is destroyed straight after.
		DontDestroyOnLoad(transform.gameObject);
		
		if (instance == null) {
			instance = this;
		}else {
			Destroy(this.gameObject);
		}
	}

	public void Start(){
		if(isMuted){
			instance.audio.volume = 0;
			currentVolume = 0;
		}else {
			instance.audio.volume = 1;
			currentVolume = 1;
		}

		fadeEffectOn = false;
		
		if(Application.loadedLevel == 0) {
			instance.audio.clip = menuThemes[0];
			PlayBackgroundMusic();
		}
		
		menuFading = false;
	}

	public void OnLevelWasLoaded(int level){
		// Only the surviving instance handles level changes.
		if(instance != this){
			return;
		}
		menuFading = false;

		// Each load resets the volume from isMuted, which undoes any fade from the previous scene.
		if(level == 0) {
			if(isMuted){
				instance.audio.volume = 0;
				currentVolume = 0;
			}else {
				instance.audio.volume = 1;
				currentVolume = 1;
			}
			instance.audio.clip = menuThemes[0];
			PlayBackgroundMusic();
		}
		
		if(level == 1){
			if(isMuted){
				instance.audio.volume = 0;
				currentVolume = 0;
			}else {
				instance.audio.volume = 1;
				currentVolume = 1;
			}
			instance.audio.clip = mainThemes[Random.Range(0,mainThemes.Count)];
			PlayBackgroundMusic();
		}

	}

	IEnumerator FadeSoundAfterSeconds(AudioClip sfx, float fadeTime)
	{	
		GameObject source = (GameObject)Instantiate(sfxPlayer.gameObject);
		source.audio.clip = sfx;
		source.audio.Play();
		yield return new WaitForSeconds(fadeTime);
		// After fadeTime, the copy's volume falls to 0 over one second, and then the copy is
		// destroyed.
		iTween.AudioTo(source, 0f, 1f, 1f);
		yield return new WaitForSeconds(1f);
		Destroy(source);
	}
	
	void FadeBackgroundSound(float fadeTime, float targetVolume)
	{
		// fadeEffectOn blocks repeat fades until Start clears it.
		if(!fadeEffectOn)
		{
			fadeEffectOn = true;
			iTween.AudioTo(gameObject, iTween.Hash("time", fadeTime, "volume", targetVolume ));
		}
	}
	
	public void PlaySfxByName(string sfxName, float fadeTime = 0)
	{
		foreach(AudioClip sfx in sfxs)
		{
			// Only the first clip with a matching name plays, and an unknown name plays nothing.
			if(sfx.name == sfxName)
			{
				if(fadeTime > 0)
				{
					StartCoroutine(FadeSoundAfterSeconds(sfx, fadeTime));					
				}
				else
				{
					sfxPlayer.PlayOneShot(sfx);
				}		
				break;
			}
		}		
	}
	
	public void SoundButton(){
		if(isMuted){
			UnmuteSound();
		} else{
			MuteSound();
		}
	}
	
	public void MuteSound(){
		isMuted = true;
		AudioListener.volume = 0;
	}
	
	/// <summary>
	/// Unmuting also restores this object's AudioSource volume, which the fades in Update may have
	/// lowered.
	/// </summary>
	public void UnmuteSound(){
		isMuted = false;
		AudioListener.volume = 1;
		GetComponent<AudioSource>().volume = 1;
	}
	
	public void PlayBackgroundMusic(){
		Debug.Log(Application.loadedLevelName);
		if(Application.loadedLevel == 1 || Application.loadedLevel == 0){
			if(instance.audio.enabled){
				instance.audio.Play();
			}
		} 
	}
	
	void Update(){
		if(Application.loadedLevelName == "MainScene"){
			if((PlayerBehaviour.instance.inClearingStage && StageController.instance.stageTimeElapsed > 2) || PlayerBehaviour.instance.life == 0){
				if(!isMuted){
					// The volume drops 0.3 per second, for example from 1 to 0 in about 3.3 s. On
					// MainMenu with menuFading set, it drops 3.5 times faster, about 1.05 per
					// second.
					currentVolume -= Time.deltaTime * speed;
					audio.volume = currentVolume;
				}
			}
		}
		
		if((Application.loadedLevelName == "MainMenu" && menuFading)){
			currentVolume -= Time.deltaTime * (speed*3.5f);
			audio.volume = currentVolume;
		}
	}
}
