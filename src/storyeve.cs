/*
 * Story trigger that removes itself on Start unless the MainController on "mainc" says its event
 * is available. On touching the player it registers itself as storyobj, sets ctrigger from mise,
 * and starts event eveno.
 */
using UnityEngine;

public class storyeve : MonoBehaviour
{
    public int eveno;
    public int eves;
    public int eveitem;
    public int mise;
    public int trig;
    public int eveday;
    public string[] stext;
    public GameObject mainobj;
    public GameObject thisobject;
    // Start is called before the first frame update
    void Start()
    {
        mainobj = GameObject.Find("mainc");
        // Events 6 to 51 exist only when daytime is from 7 to 18. For example, daytime 6 or 19
        // destroys them.
        if(eveno<=51 && eveno >= 6)
        {
        if(mainobj.GetComponent<MainController>().daytime<=6 || mainobj.GetComponent<MainController>().daytime >= 19)
         {
            Destroy(gameObject);
         }
        }
        // The prerequisite event eves must be marked, and this event must not be marked yet.
        if (mainobj.GetComponent<MainController>().storyc[eves] == 0)
        {
            Destroy(gameObject);
        }
        if (mainobj.GetComponent<MainController>().storyc[eveno] > 0)
        {
            Destroy(gameObject);
        }
        if (eveitem > 0 && mainobj.GetComponent<MainController>().itemno[eveitem] == 0)
        {
            Destroy(gameObject);
        }
        // With eveday 3, the object is removed on day 3 and stays from day 4 on.
        if (eveday > 0 && mainobj.GetComponent<MainController>().day <= eveday)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            mainobj.GetComponent<MainController>().storyobj = thisobject;
                if (mise > 0){
                    mainobj.GetComponent<MainController>().ctrigger = mise;
                }
                // With eveno 0 the object stays after contact.
                if (eveno > 0)
                {
                    mainobj.GetComponent<MainController>().eveon(eveno);
                    Destroy(gameObject);
                }

        }
    }
}
