using UnityEngine;
/// <summary>
/// Start Script with on for animated objects.
/// </summary>

public class StartScr : MonoBehaviour
{
    public GameObject Obj1, Obj2, Obj3, Obj4 ;
    // Use this for initialization
    void Start ()
    {
       
       Invoke("invoker",0.3F);
        
    }

    void invoker()
    {
        // Obj2 is activated before its Starter runs.
        Obj1.GetComponent<AutoOn>().Starter();      
        Obj2.SetActive(true);
        Obj2.GetComponent<ScalePanelScr>().Starter();
        Obj3.GetComponent<ScalePanelScr>().Starter();
        Obj4.GetComponent<ScalePanelScr>().Starter();
    }    
	// Update is called once per frame
	void Update () {
	
	}
    
}
