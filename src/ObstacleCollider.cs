/*
 * Handles the player touching an obstacle. Ordinary obstacles explode and, unless the player is
 * boosting or in the clearing stage, deal damage and show a popup. Energy pickups either refill
 * life when they share the player's element or switch the player to their element, and are
 * destroyed in every case.
 */
using UnityEngine;
using System.Linq;
using System;

public class ObstacleCollider : MonoBehaviour 
{
	public ObstacleBehaviour attributes;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			// Any type containing "Energy" is a pickup; everything else, AntMat included, is a
			// hit.
			if(!attributes.type.Contains("Energy"))
            {
                GetComponent<tk2dSpriteAnimator>().Play("Explode");
                SoundManager.instance.PlaySfxByName("sfx_starship_collision", 0f);
                if (!other.GetComponent<PlayerBehaviour>().inBoost && !PlayerBehaviour.instance.inClearingStage)
                {
                    other.GetComponent<PlayerBehaviour>().ApplyDamage(attributes.damage, attributes.type);
                    attributes.SummonDamageHud();
                }
            }
			else
			{
                PlayerBehaviour playerStats = other.gameObject.GetComponent<PlayerBehaviour>();

                //player is not in clearingStage, boosting and is alive 
                if (!playerStats.inBoost && !PlayerBehaviour.instance.inClearingStage && playerStats.life > 0)
                {
                    // Matching uses Contains, so a player of type "Fire" is healed by any pickup
                    // type that holds "Fire", and life jumps straight to maxLife.
                    if (playerStats.type == "Fire" && attributes.type.Contains("Fire"))
                    {
                        attributes.SummonHealingHud(playerStats.life, playerStats.maxLife);
                        playerStats.life = playerStats.maxLife;
                    }
                    else if (playerStats.type == "Ice" && attributes.type.Contains("Ice"))
                    {
                        attributes.SummonHealingHud(playerStats.life, playerStats.maxLife);
                        playerStats.life = playerStats.maxLife;

                    }
                    else if (playerStats.type == "Stone" && attributes.type.Contains("Stone"))
                    {
                        attributes.SummonHealingHud(playerStats.life, playerStats.maxLife);
                        playerStats.life = playerStats.maxLife;

                    }
                    else
                    {
                        // On a mismatch the new player type is the pickup type with "Energy"
                        // removed, so a type "EnergyStone" turns the player into "Stone".
                        playerStats.tk2dAnim.Play("Transform");
                        playerStats.type = attributes.type.Replace("Energy", string.Empty);
                    }

				    SoundManager.instance.PlaySfxByName("sfx_starship_change", 0f);
                }

			    //In any case destroy the energy object
			    Destroy(gameObject);

			}
		}
	}
}
