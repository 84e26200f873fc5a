using UnityEngine;

public class DaytimeHiddenObject : MonoBehaviour
{
    public GameObject mainobj;
    public GameObject thisobject;
    // Start is called before the first frame update
    void Start()
    {
        mainobj = GameObject.Find("mainc");
        // Removed when daytime is from 7 to 18 inclusive, so the object exists only from 19 onward
        // or at 6 and below.
        if(mainobj.GetComponent<MainController>().daytime>=7 && mainobj.GetComponent<MainController>().daytime <= 18)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
