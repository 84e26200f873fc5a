/*
 * A story trigger placed in a scene. On start it removes itself when the MainController's day hour
 * or a story flag rules it out. On touching the player it hands itself and a trigger code to that
 * controller, which it finds on the object named "mainc".
 */
using UnityEngine;

public class StoryTrigger : MonoBehaviour
{
    public int time = 0;
    public int storyno = 0;
    public int mise = 0;
    public int trig = 0;
    public string[] stext;

    public GameObject mainobj;
    public GameObject thisobject;

	// Use this for initialization
	void Start ()
    {
        mainobj = GameObject.Find("mainc");
        // A time of 0 keeps the object only while daytime is above 6 and below 19, and a time of
        // 10 keeps it only outside that range.
        if(time == 0)
        {
            if (mainobj.GetComponent<MainController>().daytime <= 6||mainobj.GetComponent<MainController>().daytime >= 19)
            {
                Destroy(this.gameObject);
            }
        }
        if(time == 10)
        {
            if (mainobj.GetComponent<MainController>().daytime > 6 && mainobj.GetComponent<MainController>().daytime < 19)
            {
                Destroy(this.gameObject);
            }
        }
        if (trig > 0)
        {
            if (mainobj.GetComponent<MainController>().storyc[trig]>0)
            {
                Destroy(this.gameObject);
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            this.mainobj.GetComponent<MainController>().storyobj = thisobject;
            if (mise > 0)
            {
                this.mainobj.GetComponent<MainController>().ctrigger = mise;
            }
            // This is checked after mise, so a positive storyno overrides any mise code with 1.
            if (this.storyno > 0)
            {
                this.mainobj.GetComponent<MainController>().ctrigger = 1;     
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            this.mainobj.GetComponent<MainController>().ctrigger = 0;
        }
    }
}
