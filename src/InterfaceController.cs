/*
 * Updates the HUD bars from PlayerBehaviour each frame, scaling the life and boost bars on x from
 * the player's ratios. A lifeDegen bar, placed one bar width to the left, shows recent damage and
 * shrinks at decreaseSpeed per second.
 */
using UnityEngine;

public class InterfaceController : MonoBehaviour {
	public static InterfaceController instance;
	public tk2dTextMesh score;
	public tk2dTextMesh stage;

	public GameObject life;
	public GameObject lifeDegen;
	public GameObject boost;

	public GameObject damagePrefab;

	public float currentLife = 100;
	public float actualLife = 100;

	public float lifeBarInitialSize;
	public float boostBarInitialSize;

	private float decreaseSpeed = 15f;

	void Awake(){
		instance = this;
	}

	void Update(){
		// The width is lifeBarInitialSize minus the life fraction. For example, an initial size of
		// 1 with life 25 of 100 gives 0.75.
		life.transform.localScale = new Vector3(lifeBarInitialSize - PlayerBehaviour.instance.life/PlayerBehaviour.instance.maxLife,life.transform.localScale.y,life.transform.localScale.z);
		actualLife = PlayerBehaviour.instance.life;

		float lifeBarWidth = life.renderer.bounds.max.x - life.renderer.bounds.min.x;
		lifeDegen.transform.position = new Vector3(life.transform.position.x - lifeBarWidth, life.transform.position.y, life.transform.position.z - 0.1f); 
		
		if(currentLife > actualLife){
			// The damage gap becomes the degen bar's width as a fraction of max life. For example,
			// currentLife 80, actual 60 and max 100 give 0.2, and currentLife then falls by 15 per
			// second toward actualLife.
			lifeDegen.transform.localScale = new Vector3(-(actualLife - currentLife)/PlayerBehaviour.instance.maxLife,life.transform.localScale.y,life.transform.localScale.z);
			currentLife -= Time.deltaTime * decreaseSpeed;
		}else if(actualLife > currentLife){
			// On healing, the degen bar is hidden and currentLife jumps straight to the new value.
			lifeDegen.transform.localScale = new Vector3(0,life.transform.localScale.y,life.transform.localScale.z);
			currentLife = actualLife;
		}

		boost.transform.localScale = new Vector3(boostBarInitialSize - (PlayerBehaviour.instance.boost/PlayerBehaviour.instance.maxBoost),boost.transform.localScale.y,boost.transform.localScale.z);

		// Both text meshes are committed every frame, so text set elsewhere, such as the stage
		// number, appears here.
		score.Commit();
		stage.Commit();
	}
}
