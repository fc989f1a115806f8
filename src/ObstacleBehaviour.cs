/*
 * Drives one moving obstacle or pickup. SetObject picks its animation, damage and random speed;
 * Update moves it each frame and destroys it once its animator stops. ObstacleCollider calls the
 * two Summon methods on contact, which spawn floating number popups at the obstacle and at the
 * energy HUD.
 */
using UnityEngine;
using System;

public class ObstacleBehaviour : MonoBehaviour
{
	public Vector3 direction;
    public tk2dSpriteAnimator meteorSprite; 
    public GameObject energyHud;


    public GameObject damagePrefab;
    private GameObject damageHud;
    private GameObject damageHudMeteor;
    public Color healingColor;

	public string  type;
	public float   speed;
	public float   damage = 10f;
	
    /// <summary>
    /// A level of -1 means no level: the plain type animation plays and damage is zero. Otherwise
    /// the level is appended to the clip name and multiplies damage; for example, type "Fire" at
    /// level 3 with damage 10 plays "Fire3" and deals 30.
    /// </summary>
    public void SetObject(string t, int level = -1, bool slowDown = false) 
    {
        type = t;

        if (level == -1) 
        {
            meteorSprite.Play(type);
            damage = 0;
        }
        else
        {
            meteorSprite.Play( type + level );
            damage = (damage*level);
        }
		// With slowDown set, the upper bound becomes currentGameSpeed plus maxMeteorSpeed instead
		// of currentGameSpeed alone; the lower bound stays minMeteorSpeed.
		if(slowDown){
			speed = UnityEngine.Random.Range (GameManager.instance.minMeteorSpeed, GameManager.instance.currentGameSpeed + GameManager.instance.maxMeteorSpeed);
		}else{
			speed = UnityEngine.Random.Range (GameManager.instance.minMeteorSpeed, GameManager.instance.currentGameSpeed);
		}
    }

    public void SummonDamageHud() 
    {
        var hudType = EffectType.WEAK;
        float hudDamage;
        // AntMat always shows full damage as STRONG. Other types show half damage as WEAK when
        // they match the player's type, so 30 damage shows "-15", and full damage as STRONG
        // otherwise.
        if (type != "AntMat")
       {

        if ( PlayerBehaviour.instance.type == type )
        {
            hudDamage = damage/2;
            hudType = EffectType.WEAK;
        }
        else
        {
            hudDamage = damage;
            hudType = EffectType.STRONG;
        }

        // energyHud comes from a by-name lookup in Update, so when that object is absent only the
        // popup at the obstacle appears.
        if (energyHud != null)
        {
            damageHud = (GameObject) Instantiate(damagePrefab, energyHud.transform.position, Quaternion.identity);
            damageHud.GetComponent<DamageHud>().Up("-" + hudDamage, hudType);
        }
        damageHudMeteor = (GameObject)Instantiate(damagePrefab, transform.position, Quaternion.identity);
        damageHudMeteor.GetComponent<DamageHud>().Up("-" + hudDamage, hudType);
        }
        else
        {
            hudDamage = damage;
            hudType = EffectType.STRONG;
            if (energyHud != null)
            {
                damageHud = (GameObject)Instantiate(damagePrefab, energyHud.transform.position, Quaternion.identity);
                damageHud.GetComponent<DamageHud>().Up("-" + hudDamage, hudType);
            }
            damageHudMeteor = (GameObject)Instantiate(damagePrefab, transform.position, Quaternion.identity);
            damageHudMeteor.GetComponent<DamageHud>().Up("-" + hudDamage, hudType);
        }



     }

    /// <summary>
    /// Shows the missing life, so it must run before life is refilled. With maxLife 100 and life 40
    /// it shows "+60". Without energyHud, only the popup at this object shows.
    /// </summary>
    public void SummonHealingHud(float currentLife, float maxLife)
    {
        EffectType hudType = EffectType.ENERGY;
        float hudDamage = maxLife - currentLife;
 
        if (energyHud != null)
        {
            damageHud = (GameObject)Instantiate(damagePrefab, energyHud.transform.position, Quaternion.identity);
            damageHud.GetComponent<TextMesh>().color = healingColor;
            damageHud.GetComponent<DamageHud>().Up("+" + hudDamage, hudType);
        }
        damageHudMeteor = (GameObject)Instantiate(damagePrefab, transform.position, Quaternion.identity);
        damageHudMeteor.GetComponent<TextMesh>().color = healingColor;
        damageHudMeteor.GetComponent<DamageHud>().Up("+" + hudDamage, hudType);


    }



    void Update() {
        // The lookup runs every frame, so energyHud tracks whether the named object exists right
        // now.
        energyHud = GameObject.Find("redDegen");
		// During the clearing stage every obstacle moves at the shared game speed instead of its
		// own. Movement runs opposite to direction.
		if(PlayerBehaviour.instance.inClearingStage){
            transform.Translate(direction * (-Time.deltaTime * GameManager.instance.currentGameSpeed));
        }else{
		    transform.Translate(direction * (-Time.deltaTime * speed));
		}
        // Once meteorSprite stops playing, the obstacle is destroyed; with no animator assigned,
        // the check is skipped.
        if(meteorSprite && !meteorSprite.Playing){
            Destroy(gameObject);
        }
    }
}
