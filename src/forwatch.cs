/*
 * Executes button commands posted through PlayerPrefs: each frame, any nonzero key in comprefs
 * presses the object at the same index of comobjects, then resets the key. Awake zeros every key
 * in prefs before Start snapshots them, so the snapshot starts at zero, and MonitoringPP logs
 * later changes against it.
 */
using UnityEngine;

public class forwatch : MonoBehaviour {
    public string[] prefs;
    public int[] tmp_prefs;
    public string[] comprefs;

    public GameObject[] comobjects;
    int i;
    // Use this for initialization
	void Start () 
    {
        i = 0;
        tmp_prefs = new int[prefs.Length];
        foreach (string pref in prefs)
        {
            tmp_prefs[i] = PlayerPrefs.GetInt(pref);
            i++;
        }
	}
    void Awake()
    {
        foreach (string pref in prefs)
        {
            PlayerPrefs.SetInt(pref, 0);
        }
    }

    void MonitoringPP()
    {
        i = 0;
        foreach (string pre in prefs)
        {


            if (tmp_prefs[i] != PlayerPrefs.GetInt(pre))
            {
                Debug.Log(pre + " " + PlayerPrefs.GetInt(pre));
                tmp_prefs[i] = PlayerPrefs.GetInt(pre);
            }
            i++;
        }
    }
    void CommandPP()
    {
        i = 0;
        foreach (string com in comprefs)
        {


            if (PlayerPrefs.GetInt(com) != 0)
            {
                // The press runs only while the target's collider is enabled and no full-screen
                // banner is showing.
                if (comobjects[i].GetComponent<BoxCollider>().enabled == true && !GlobalVariables.FullScreenBannerShow)
                {
                    comobjects[i].GetComponent<ButtonPressScript>().OnPress(true);
                }
                // Reset even when the press was skipped, so a blocked command is dropped.
                PlayerPrefs.SetInt(com, 0);
            }
            i++;
        }
    }

    void Hotkeys()
    {
        i = 0;
        foreach (string com in comprefs)
        {
            // The index becomes the key name, so entry 0 listens to key "0" and entry 3 to key
            // "3".
            if(Input.GetKeyDown(i.ToString()))
            {
                PlayerPrefs.SetInt(com, 1);
            }
            i++;
        }
    }
	// Update is called once per frame
	void Update () 
    {
        CommandPP();
	}
}
