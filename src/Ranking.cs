/*
 * Builds the ranking table once, on the first frame the data manager is READY. One row prefab is
 * spawned per entry, rows are stacked 0.8 units apart below this object's starting position, and
 * the position, name, date and score texts are filled in.
 */
using UnityEngine;

public class Ranking : MonoBehaviour {
    float posy;
	public GameObject rankTextPrefab;
    Vector3 initialPosition;
    bool initiated;

    public Vector2 scrollPosition = Vector2.zero;
   
	
	// Use this for initialization
	void Awake () {
        initialPosition = transform.position;
        posy = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // initiated keeps the rows from being rebuilt on every later frame while the state stays
        // READY.
        if (PlayerDataManager.Instance.state == PlayerDataManager.State.READY && !initiated)
        {
            initiated = true;
            for (int i = 0; i < PlayerDataManager.Instance.ranking.Count; ++i)
            {
                GameObject temp = (GameObject)Instantiate(rankTextPrefab);
                temp.transform.position = new Vector3(initialPosition.x, initialPosition.y - posy, initialPosition.z);

                RankText rankText = temp.GetComponent<RankText>();

                rankText.pos.text = "" + (i + 1) + ".";
                rankText.pos.Commit();

                print(PlayerDataManager.Instance.ranking[i].player);
                rankText.name.text = " "+PlayerDataManager.Instance.ranking[i].player;
                rankText.name.Commit();

                rankText.date.text = PlayerDataManager.Instance.ranking[i].date;
                rankText.date.Commit();

                rankText.score.text = ""+PlayerDataManager.Instance.ranking[i].score;
                rankText.score.Commit();

				temp.transform.parent = this.transform;
                posy = posy + 0.8f;
            }
            // With fewer than 7 rows the scrollbar is removed. Otherwise its range is the stacked
            // height minus 4; for example, 10 rows give 8 - 4 = 4.
            if (PlayerDataManager.Instance.ranking.Count < 7)
            {
                ScrollBarController.instance.DestroyScroll();
            }
            else
            {
                ScrollBarController.instance.totalSlide = posy - 4f;
            }
        }
	}
}
