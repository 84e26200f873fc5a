/*
 * A wandering enemy that, unless it is a boss, takes a small random step every 50 frames while no
 * battle is running. It backs off when it bumps into anything other than the player, and on
 * touching the player it starts a battle through the MainController on "mainc". Start may remove
 * it at once based on story flags, and etri lets a bump cancel the next scheduled step.
 */
using UnityEngine;

public class enemys : MonoBehaviour
{
    public int EnemyNumber = 0;
    public int EnemyNumber2 = 0;
    public int EnemyNumber3 = 0;
    public int EnemyNumber4 = 0;
    public int EnemyNumber5 = 0;
    public int Hitpoints = 0;
    public float etimer = 0;
    public GameObject[] ecobj;
    public bool etri = false;
    public int MoveDirection = 0;

    public GameObject mainobj;

    public int eves =0;
    public int eves2 = 0;

    public int boss = 0;

    // Use this for initialization
    void Start ()
    {
        etri = true;
        mainobj = GameObject.Find("mainc");
        // eves names a story flag that must already be set for the enemy to appear, and eves2
        // names a flag that removes the enemy once it is set.
        if (eves > 0 && mainobj.GetComponent<MainController>().storyc[eves] == 0)
        {
            Destroy(this.gameObject);
        }
        if (eves2 > 0 && mainobj.GetComponent<MainController>().storyc[eves2] > 0)
        {
            Destroy(this.gameObject);
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if(boss == 0)
        {
            // This counts frames rather than seconds, so the step rate depends on the frame rate.
            etimer++;
            if (etimer >= 50 && mainobj.GetComponent<MainController>().battleon == 0)
            {
                etimer = 0;
                MoveDirection = 0;
                // The integer Range excludes its upper bound, which gives a direction from 1 to 4.
                MoveDirection = UnityEngine.Random.Range(1, 5);
                if (etri)
                {
                    cidou(MoveDirection);
                }
                etri = true;
            }
        }
    }


    /// <summary>
    /// Moves 0.2 units to the left for k 1, right for 2, down for 3 and up for 4. It makes the
    /// matching ecobj entry (indexes 1 to 4) a solid collider and turns the other three into
    /// triggers, and any other k does nothing.
    /// </summary>
    public void cidou(int k)
    {
        if(k==1)
        {
            Vector2 pos = this.transform.position;
            pos.x -= 0.2f;
            this.transform.position = pos;
            ecobj[4].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[2].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[3].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[1].GetComponent<BoxCollider2D>().isTrigger = false;
        }
        if (k == 2)
        {
            Vector2 pos = this.transform.position;
            pos.x += 0.2f;
            this.transform.position = pos;
            ecobj[1].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[4].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[3].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[2].GetComponent<BoxCollider2D>().isTrigger = false;
        }
        if (k == 3)
        {
            Vector2 pos = this.transform.position;
            pos.y -= 0.2f;
            this.transform.position = pos;
            ecobj[1].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[2].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[4].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[3].GetComponent<BoxCollider2D>().isTrigger = false;
        }
        if (k == 4)
        {
            Vector2 pos = this.transform.position;
            pos.y += 0.2f;
            this.transform.position = pos;
            ecobj[1].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[2].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[3].GetComponent<BoxCollider2D>().isTrigger = true;
            ecobj[4].GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            this.mainobj.GetComponent<MainController>().enemyon(this.EnemyNumber, this.EnemyNumber2, this.EnemyNumber3, this.EnemyNumber4, this.EnemyNumber5);
            this.mainobj.GetComponent<MainController>().EnemyObjects[10] = this.gameObject;
        }
        // A bump undoes the last step by moving the opposite way. For example, after direction 3
        // moved down 0.2, cidou(4) moves up 0.2 back to the old spot, and clearing etri skips the
        // next timed step.
        if(collision.gameObject.tag !="Player")
        {
            etri = false;
            if (MoveDirection == 1)
            {
                cidou(2);
            }
            if (MoveDirection == 2)
            {
                cidou(1);
            }
            if (MoveDirection == 3)
            {
                cidou(4);
            }
            if (MoveDirection == 4)
            {
                cidou(3);
            }
        }
    }
}
