/*
 * An empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class form2 : MonoBehaviour
{

    void Start()
    {
    
    }
    
	void Update()
	{
	    
	}
}
