/*
 * Reveals three items in turn whenever this object is enabled: item1 at once, item2 after 0.15
 * seconds and item3 after 0.3 seconds.
 */
using UnityEngine;

public class XocDiaLoadTest : MonoBehaviour 
{
    public  ItemXocDiaScript item1;
    public  ItemXocDiaScript item2;
    public  ItemXocDiaScript item3;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnEnable()
    {
        item1.gameObject.SetActive(true);
        Invoke("Test2", 0.15f);
        Invoke("Test3", 0.3f);
    }
    void OnDisable()
    {
        // Cancels pending reveals and hides all three, so a quick disable shows nothing late and
        // the next enable replays the sequence.
        CancelInvoke("Test2");
        CancelInvoke("Test3");
        item1.gameObject.SetActive(false);
        item2.gameObject.SetActive(false);
        item3.gameObject.SetActive(false);
    }

    public void Test2()
    {
        item2.gameObject.SetActive(true);
    }
    public void Test3()
    {
        item3.gameObject.SetActive(true);
    }
}
