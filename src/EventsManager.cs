/*
 * Spawns antimatter, meteors and energy on random rails. GenerateObject uses a weighted roll to
 * choose a kind, and each Create method instantiates a prefab from pickUps and places it on a
 * rail. It copies that rail's TrailDirection force into ObstacleBehaviour and may tilt the object
 * within the rail's angle range. For meteors and energy, a second weighted roll picks stone, fire
 * or ice. Awake sets the static instance so that other scripts can call it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventsManager : MonoBehaviour{
	public static EventsManager instance;
	public List<Transform> rails;
	public List<GameObject> pickUps;
	public List<string> meteorTypes;

	//Spawn Probability Control
	public float antMatterProb;
	public float meteorProb;
	public float stoneProb;
	public float fireProb;
	public float iceProb;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// The weights need not sum to 100, because the roll is uniform over their sum. For example, am
	/// 10, e 20 and m 70 give a total of 100: seed 5 spawns antimatter, 50 a meteor and 90 energy.
	/// </summary>
	public void GenerateObject(float amProb, float eProb, float mProb, float msProb = 33.33f, float mfProb = 33.33f, float miProb = 33.33f){
		float total = amProb;
		total += mProb;
		total += eProb;

		float seed = Random.Range(0, total);

		// A seed exactly equal to amProb counts as antimatter because this test runs first.
		if(seed <= amProb){
			CreateAntMatter();
		} else if(seed >= amProb && seed < (amProb+mProb)){
			CreateMeteor(msProb,mfProb,miProb);
		} else {
			CreateEnergy(msProb,mfProb,miProb);
		}
	}

	public void CreateAntMatter(){
		// pickUps[0] is used for antimatter, and meteors and energy both use pickUps[1].
		GameObject antiMatter = (GameObject)Instantiate(pickUps[0]);
		int iter = Random.Range(0,rails.Count);
		Transform targetRail = rails[iter];
		antiMatter.transform.position = targetRail.position;
		antiMatter.GetComponent<ObstacleBehaviour>().direction = targetRail.gameObject.GetComponent<TrailDirection>().forceDirection;
		// With ints, Random.Range excludes the maximum, so this is a coin flip: about half of the
		// spawns get a z rotation between the rail's minAngle and maxAngle.
		if(Random.Range(0,2) == 0){
			antiMatter.transform.Rotate(0,0,Random.Range(targetRail.gameObject.GetComponent<TrailDirection>().minAngle,targetRail.gameObject.GetComponent<TrailDirection>().maxAngle));
		}
	}

	public void CreateMeteor(float msProb, float mfProb, float miProb){
		GameObject meteorite = (GameObject)Instantiate(pickUps[1]);
		int iter;
		bool obs = false;
		// Random.Range(0, 101) yields 0 to 100, so 90 of the 101 values pick one of rails 0 to 8
		// and set obs. The rest pick from rail 9 upward, which requires more than nine rails.
		if(Random.Range(0, 101) < 90){
			iter = Random.Range(0,9);
			obs = true;
		} else{
			iter = Random.Range(9,rails.Count);
		}
		Transform targetRail = rails[iter];
		meteorite.transform.position = targetRail.position;
		meteorite.GetComponent<ObstacleBehaviour>().direction = targetRail.gameObject.GetComponent<TrailDirection>().forceDirection;
		if(Random.Range(0,2) == 0){
			meteorite.transform.Rotate(0,0,Random.Range(targetRail.gameObject.GetComponent<TrailDirection>().minAngle,targetRail.gameObject.GetComponent<TrailDirection>().maxAngle));
		}

		float total = msProb;
		total += mfProb;
		total += miProb;

		// This is the same weighted roll as in GenerateObject. For example, weights of 10, 10 and
		// 80 give stone for a seed up to 10, fire up to 20 and ice above that.
		float seed = Random.Range(0,total);

		if(seed <= msProb){
			// The integer Random.Range(1, 4) passes a value from 1 to 3.
			meteorite.GetComponent<ObstacleBehaviour>().SetObject("Stone", Random.Range(1, 4),obs);
		} else if(seed <= msProb+mfProb){
			meteorite.GetComponent<ObstacleBehaviour>().SetObject("Fire", Random.Range(1, 4),obs);
		} else{
			meteorite.GetComponent<ObstacleBehaviour>().SetObject("Ice", Random.Range(1, 4),obs);
		}
	}

	public void CreateEnergy(float msProb, float mfProb, float miProb){
		GameObject meteorite = (GameObject)Instantiate(pickUps[1]);
		// Energy reuses the meteor prefab under a new name, and later receives -1 and false in
		// place of the 1-to-3 value and the rail flag.
		meteorite.name = "Energy";
		int iter = Random.Range(0,rails.Count);
		Transform targetRail = rails[iter];
		meteorite.transform.position = targetRail.position;
		meteorite.GetComponent<ObstacleBehaviour>().direction = targetRail.gameObject.GetComponent<TrailDirection>().forceDirection;
		if(Random.Range(0,2) == 0){
			meteorite.transform.Rotate(0,0,Random.Range(targetRail.gameObject.GetComponent<TrailDirection>().minAngle,targetRail.gameObject.GetComponent<TrailDirection>().maxAngle));
		}

		float total = msProb;
		total += mfProb;
		total += miProb;

		float seed = Random.Range(0,total);

		if(seed <= msProb){
			meteorite.GetComponent<ObstacleBehaviour>().SetObject("StoneEnergy",-1,false);
		} else if(seed <= msProb+mfProb){
			meteorite.GetComponent<ObstacleBehaviour>().SetObject("FireEnergy",-1,false);
		} else{
			meteorite.GetComponent<ObstacleBehaviour>().SetObject("IceEnergy",-1,false);
		}
	}
}
