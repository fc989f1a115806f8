/*
 * Drives the player ship. Keyboard input becomes rigidbody forces, a dash, and a clearing sequence
 * that ends the stage, while the score grows with time and damage leads to a malfunction warning
 * and a timed destruction. Update collects key presses and refills boost, and FixedUpdate applies
 * physics and state changes. State crosses scenes through the static PassOnParamerters: Start
 * reads it when a stage continues, and LoadNextLevel or the game-over path writes it before
 * loading InterludeScene. The shared GameManager speed links the ship to the scrolling scene.
 */
using UnityEngine;
using System;
using System.Collections;

public class PlayerBehaviour : MonoBehaviour {
	public tk2dSpriteAnimator tk2dAnim;
	/// <summary>
	/// score is the integer part of time, and Update shows it on the HUD every frame.
	/// </summary>
	public int score;
	public float time;
	public float life;
	public float boost;
	public bool inBoost;
	public float boostCurrentTime;
	/// <summary>
	/// Set both during the entry run (together with playEnterAnimation) and after Space is pressed,
	/// and while it is set FixedUpdate skips normal control.
	/// </summary>
	public bool inClearingStage;
	public float currentClearingTime;
	public string type = "Stone";
	public bool playEnterAnimation = true;

	public static PlayerBehaviour instance;

	public GameObject PassOnParameters;

	public bool touchingFrontWall;
	public float force = 300;
	public float maxLife = 100;
	public float maxBoost = 100;
	public float boostTime = 1.5f;
	public float clearingTime = 0.1f;
	/// <summary>
	/// Checked against the collider's centre in FixedUpdate, where yMin acts as the upper limit on
	/// y and yMax as the lower one.
	/// </summary>
	public Rect gameArea;

	public ParticleSystem burstStone;
	public ParticleSystem burstFire;
	public ParticleSystem burstIce;
	
	public ParticleSystem stoneTrail;
	public ParticleSystem iceTrail;
	public ParticleSystem fireTrail;

	public PhaseFade fadeWall;
	public float originalVolume;

	private ParticleSystem currentPlayingSystem;

	public GameObject finalDestructionAnimation;
	public ParticleSystem explosion;

	/// <summary>
	/// Seconds from reaching zero life to leaving for InterludeScene. The final explosion spawns
	/// 2.5 s before the end and the ship hides 2 s before it.
	/// </summary>
	private float timeAnimatingDestrucion = 5f;
	private float currentDestructionTime;
	private bool instantiatedFinalExplosion;

	internal bool malfunctionPlaying;
	/// <summary>
	/// The warning runs at or below this fraction of maxLife, which is 50 of 100 by default.
	/// </summary>
	internal float lifePercentToMalfunction = 0.5f; 

	// A key press lasts one frame, which may run no physics step or several: Update keeps it for
	// the next FixedUpdate.
	private bool dashPressed;
	private bool clearingPressed;

	void OnCollisionStay(Collision collision){
	}
	
	void Awake(){
		PlayerBehaviour.instance = this;
	}
	
	void Start () 
	{
		this.life = this.maxLife;
		SoundManager.instance.PlaySfxByName("sfx_starship_dash",1);

		// When a stage continues (startGame false), the running score, stage number and ship type
		// are carried over.
		if(!PassOnParamerters.startGame){
			this.time = PassOnParamerters.score;
			this.boost = PassOnParamerters.boost;
			StageController.instance.currentStage = PassOnParamerters.currentStage;
			this.type = PassOnParamerters.aircraft;
		}
		// Boost always starts full; the carried value set above is overwritten.
		this.boost = this.maxBoost;
		
		// While both flags are set, FixedUpdate routes to ProcessEnterSceneAnim, and the collider
		// stays off until that run finishes.
		if(playEnterAnimation){
			this.inClearingStage = true;
			this.currentClearingTime = 0;
			PlayCurrentParticleSystem();
			// Simulate advances the burst by clearingTime seconds and leaves it paused, so Play is
			// called again to resume it.
			this.currentPlayingSystem.Simulate(this.clearingTime);
			this.currentPlayingSystem.Play();
			this.tk2dAnim.Play(type+"Idle");
			this.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Keeps at most one trail playing: none while any burst plays, otherwise the one for type. Any
	/// type other than Fire or Stone gets the ice trail.
	/// </summary>
	public void HandleTrail(){
		if(this.burstFire.isPlaying || this.burstIce.isPlaying || this.burstStone.isPlaying){
			this.fireTrail.Stop();
			this.iceTrail.Stop();
			this.stoneTrail.Stop();
			return;
		}

		if(this.type == "Fire"){
			if(!this.fireTrail.isPlaying){
				this.fireTrail.Play();
			}

			this.iceTrail.Stop();
			this.stoneTrail.Stop();
		}else if(this.type =="Stone"){
			if(!this.stoneTrail.isPlaying){
				this.stoneTrail.Play();
			}
			
			this.iceTrail.Stop();
			this.fireTrail.Stop();
		}else {
			if(!this.iceTrail.isPlaying){
				this.iceTrail.Play();
			}
			
			this.fireTrail.Stop();
			this.stoneTrail.Stop();
		}
	}
	
	void Update () 
	{
		InterfaceController.instance.score.text = ""+this.score;
		dashPressed |= Input.GetKeyDown(KeyCode.RightShift) || Input.GetKeyDown(KeyCode.LeftShift);
		clearingPressed |= Input.GetKeyDown(KeyCode.Space);
		if(this.boost < this.maxBoost && !this.inBoost){
			// Refills at 5 per second, so 0 to 100 takes 20 s. It snaps to exactly max so the
			// dash's equality check in FixedUpdate can pass.
			this.boost += Time.deltaTime*5;
		} else if (!this.inBoost){
			this.boost = this.maxBoost;
		}

		this.HandleTrail();
		
		// The score grows by 15 points per second and is truncated, so 2.5 s from zero gives 37.
		time += Time.deltaTime*15;
		score = (int)time;
	}

	/// <summary>
	/// Picks the burst that matches type and plays it. Any other type keeps the system chosen
	/// before.
	/// </summary>
	public void PlayCurrentParticleSystem(){
		if(this.type == "Stone"){
			this.currentPlayingSystem = this.burstStone;	
		}else if(this.type=="Fire"){
			this.currentPlayingSystem = this.burstFire;	
		}else if(this.type=="Ice"){
			this.currentPlayingSystem = this.burstIce;	
		}

		this.currentPlayingSystem.Play();
	}
	
	void FixedUpdate () 
	{
		// Normal control runs only while life is above zero and neither a clearing nor an entry
		// run is active, and the final else branch runs the destruction timeline.
		if(this.life>0){
			if(!this.inClearingStage){
				// A dash pushes right with four times force for boostTime seconds, then ends by
				// resetting its timer and stopping all bursts.
				if(this.inBoost && this.boostCurrentTime < this.boostTime){
					this.boostCurrentTime += Time.deltaTime;
					this.rigidbody.AddForce(this.force*4 * Time.deltaTime, 0, 0);
				} else if(this.inBoost){
					this.inBoost = false;
					this.boostCurrentTime = 0;
					this.burstStone.Stop();
					this.burstFire.Stop();
					this.burstIce.Stop();
				}
				
				// Transform and burst clips are allowed to finish before idle resumes, while any
				// other clip is reset to idle every step. A held Up or Down key then overrides
				// that in the same step.
				if(this.tk2dAnim.CurrentClip.name == "Transform" || this.tk2dAnim.CurrentClip.name == this.type+"Burst"){
					if(!this.tk2dAnim.Playing){
						this.tk2dAnim.Play(this.type+"Idle");
					}	
				}else {
					this.tk2dAnim.Play(this.type+"Idle");
				}
				
				if(dashPressed){
					// A dash needs a full bar and empties it, and Update refills the bar only once
					// the dash has ended.
					if(this.boost == this.maxBoost){
						this.inBoost = true;
						SoundManager.instance.PlaySfxByName("sfx_starship_dash",1.5f);
						this.boost = 0;

						this.PlayCurrentParticleSystem();
						this.audio.Play();
					}
				}
				
				// Space starts the clearing sequence at any boost level, and from the next step
				// FixedUpdate takes the clearing branches instead of this block.
				if(clearingPressed){
					this.inClearingStage = true;
					
					if(SoundManager.instance.isMuted){
						originalVolume = 0;
					}else {
						originalVolume = 1;
					}
					
					SoundManager.instance.PlaySfxByName("sfx_starship_dash",this.clearingTime);
					this.PlayCurrentParticleSystem();
					this.audio.Play();
				}
				
				if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)){
					this.rigidbody.AddForce(0, force * Time.deltaTime, 0);
					
					if(this.tk2dAnim.CurrentClip.name == "Transform" || this.tk2dAnim.CurrentClip.name == this.type+"Burst"){
						if(!this.tk2dAnim.Playing){
							this.tk2dAnim.Play(this.type+"Up");
						}	
					}else {
						this.tk2dAnim.Play(this.type+"Up");
					}
				}
				
				if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)){
					this.rigidbody.AddForce(0, -force * Time.deltaTime, 0);
					
					if(this.tk2dAnim.CurrentClip.name == "Transform" || this.tk2dAnim.CurrentClip.name == this.type+"Burst"){
						if(!this.tk2dAnim.Playing){
							this.tk2dAnim.Play(this.type+"Down");
						}	
					}else {
						this.tk2dAnim.Play(this.type+"Down");
					}
				}
				
				if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)){
					this.rigidbody.AddForce(-force * Time.deltaTime, 0, 0);
				}
				
				if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)){
					// Right input is ignored during a dash, which applies its own push.
					if(!this.inBoost){
						this.rigidbody.AddForce(force * Time.deltaTime, 0, 0);
					}
				}
				
				// Each axis is clamped on its own, and only the velocity on that axis is zeroed.
				// The z velocity is also zeroed.
				if(!this.gameArea.Contains(this.collider.bounds.center)){
					if(this.transform.position.x < this.gameArea.xMin){
						this.transform.position = new Vector3(this.gameArea.xMin, this.transform.position.y, this.transform.position.z);
						this.rigidbody.velocity = new Vector3(0, this.rigidbody.velocity.y, 0);
					}
					
					if(this.transform.position.x > this.gameArea.xMax){
						this.transform.position = new Vector3(this.gameArea.xMax, this.transform.position.y, this.transform.position.z);
						this.rigidbody.velocity = new Vector3(0, this.rigidbody.velocity.y, 0);
					}
					
					if(this.transform.position.y > this.gameArea.yMin){
						this.transform.position = new Vector3(this.transform.position.x, this.gameArea.yMin, this.transform.position.z);
						this.rigidbody.velocity = new Vector3(this.rigidbody.velocity.x, 0, 0);
					}
					
					if(this.transform.position.y < this.gameArea.yMax){
						this.transform.position = new Vector3(this.transform.position.x, this.gameArea.yMax, this.transform.position.z);
						this.rigidbody.velocity = new Vector3(this.rigidbody.velocity.x, 0, 0);
					}
				}
			}else if(playEnterAnimation){
				ProcessEnterSceneAnim();
			}else  if(this.inClearingStage && this.currentClearingTime<this.clearingTime ){
				this.currentClearingTime += Time.deltaTime;
				GameManager.instance.currentGameSpeed+= Time.deltaTime*20;
			}else if(this.inClearingStage && this.currentClearingTime>=this.clearingTime){
				// After that, each step widens the ship's scale by 15 and flattens it by 5 per
				// second, with both floored at 0. It also pushes the ship right 1.5 units, calls
				// fadeWall.Fade and schedules LoadNextLevel 2 s later.
				this.GetComponent<BoxCollider>().enabled = false;
				float newScaleX = this.transform.localScale.x+Time.deltaTime*15;
				float newScaleY = this.transform.localScale.y-Time.deltaTime*5;
				
				if(newScaleX<0){
					newScaleX = 0;
				}
				
				if(newScaleY<0){
					newScaleY = 0;
				}
				
				this.transform.localScale = new Vector3(newScaleX,newScaleY,this.transform.localScale.z);
				this.fadeWall.Fade(1.5f);
				
				this.transform.Translate(1.5f,0,0);
				Invoke("LoadNextLevel",2);
			}
		} else {
			currentDestructionTime += Time.deltaTime;

			// At 5 s the score and the game-over flags are stored, and the ship type resets to
			// Stone for a new game.
			if(currentDestructionTime >= timeAnimatingDestrucion){
				PassOnParamerters.score = this.score;
				LevelLoader.LoadLevel ("InterludeScene");
				PassOnParamerters.gameOver = true;
				PassOnParamerters.startGame = true;
				PassOnParamerters.aircraft = "Stone";
			}else if(currentDestructionTime >= timeAnimatingDestrucion-2.5f && !instantiatedFinalExplosion){
				instantiatedFinalExplosion = true;
				this.collider.enabled = false;
				GameObject finalExplosion = Instantiate(finalDestructionAnimation) as GameObject;
				finalExplosion.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-3);
				this.StopCoroutine("MalfunctionSound");
			} else if(currentDestructionTime >= timeAnimatingDestrucion-2){
				this.renderer.enabled= false;

				this.fireTrail.Stop();
				this.iceTrail.Stop();
				this.stoneTrail.Stop();
			}
		}
		// The flags are cleared after every step, so one press triggers a dash or a clearing only
		// once.
		dashPressed = clearingPressed = false;
	}

	/// <summary>
	/// For the first second, this pins the game speed at 120 and moves the ship right 15 units per
	/// second. It then ends the entry run, restores the speed through ResetGameSpeed, stops the
	/// burst and enables the collider. Resetting currentClearingTime lets a later clearing sequence
	/// time from zero.
	/// </summary>
	private void  ProcessEnterSceneAnim(){
		this.currentClearingTime += Time.deltaTime;
		
		if(this.currentClearingTime<1){	
			GameManager.instance.currentGameSpeed = 120;
			transform.Translate(Vector3.right*Time.deltaTime*15);
		} else {
			this.currentClearingTime = 0;
			
			this.inClearingStage = false;
			
			GameManager.instance.ResetGameSpeed();
			this.playEnterAnimation = false;
			this.currentPlayingSystem.Stop();
			this.GetComponent<BoxCollider>().enabled = true;
		}
	}
	/// <summary>
	/// Hands score, boost, the next stage number and the ship type to the interlude, and startGame
	/// false makes Start on the next stage read them back.
	/// </summary>
	public void LoadNextLevel(){
		PassOnParamerters.score = this.score;
		PassOnParamerters.boost = this.boost;
		PassOnParamerters.currentStage = StageController.instance.currentStage+1;
		PassOnParamerters.startGame = false;
		PassOnParamerters.aircraft = this.type;

		LevelLoader.LoadLevel("InterludeScene");
	}

	/// <summary>
	/// Damage from a meteor of the ship's own type is halved, so 20 becomes 10. Life is floored at
	/// 0, which switches FixedUpdate to the destruction branch.
	/// </summary>
	public void ApplyDamage(float damage, string meteorType){
		if(this.life>0){
			if(this.type == meteorType){
				damage/=2;
			}
			this.life -= damage;	
			
			if(this.life <= 0 ){
				this.life = 0;
				this.explosion.Play();
				this.tk2dAnim.Play(this.type+"Idle");
			}
		}		

		// This check runs on every call, even at zero life. Restarting the coroutine makes the
		// warning sound at once with a freshly computed interval.
		if(this.life<= this.maxLife*lifePercentToMalfunction){
			this.malfunctionPlaying = true;
			this.StopCoroutine("MalfunctionSound");
			this.StartCoroutine("MalfunctionSound");
		}
	}

	/// <summary>
	/// The interval scales with the remaining life below the threshold and is clamped to 0.6–3 s.
	/// With maxLife 100, life 25 gives 3 × 25/50 = 1.5 s, and life 5 gives 0.3, which is raised to
	/// 0.6.
	/// </summary>
	IEnumerator MalfunctionSound(){
		float minIntervalTime = 0.6f;
		float maxIntervalTime = 3;
		float currentIntervalTime = maxIntervalTime;

		while(this.life <= this.maxLife*lifePercentToMalfunction){
			currentIntervalTime = Mathf.Clamp(maxIntervalTime * (this.life / (this.maxLife*lifePercentToMalfunction)), minIntervalTime,maxIntervalTime);
			SoundManager.instance.PlaySfxByName("sfx_starship_malfunction",0);
			// The ship is tinted red over 0.2 s, and iTween then calls GoBackToOriginal on it to
			// fade back to white.
			iTween.ColorTo(this.gameObject,iTween.Hash("time",0.2,"color",Color.red,"includechildren",false,"oncompletetarget",this.gameObject,"oncomplete","GoBackToOriginal"));
			yield return new WaitForSeconds(currentIntervalTime);	
		}
		this.malfunctionPlaying = false;
	}

	public void GoBackToOriginal(){
		iTween.ColorTo(this.gameObject,iTween.Hash("time",0.2,"color",Color.white,"includechildren",false));
	}

	/// <summary>
	/// Draws the two vertical limits of gameArea as horizontal lines from x -100 to 100.
	/// </summary>
	void OnDrawGizmosSelected() {
		Gizmos.DrawLine (new Vector3(-100, this.gameArea.yMin), new Vector3 (100, this.gameArea.yMin));
		Gizmos.DrawLine (new Vector3(-100, this.gameArea.yMax), new Vector3 (100, this.gameArea.yMax));
	}
}
