/*
 * Drives a microphone picker and a recording list through command flags kept in PlayerPrefs. Start
 * hooks the ScrollView's UICenterOnChild so that centering a child stores its 1-based position as
 * the chosen microphone. Each Update handles the comcurrentLine, comright and comleft flags,
 * skipping the action while a full-screen banner shows. It then resets each flag, so a command
 * runs once at most. Keys set these flags, and a changed microphone is saved to fmicNumber.
 */
using UnityEngine;

public class scroller : MonoBehaviour {
	
	public SpringPanel spring;
	private UICenterOnChild centr; 
	private int currentLine;
	private int tmpChoosedMicrophone;
	private GameObject buttonLeft;
	private void Start(){
		currentLine=0;
		Invoke("GetSpring",0.1f);
		centr=GameObject.Find("ScrollView").GetComponent<UICenterOnChild>();
		// ButtonLeft hides itself after start, so it is kept here to show it past microphone 1.
		buttonLeft=GameObject.Find("ButtonLeft");
		// Sibling index is 0-based, so the third child gives microphone 3.
		centr.onCenter = delegate(GameObject centered) { GlobalVariables.ChoosedMicrophone = centered.transform.GetSiblingIndex() + 1; buttonLeft.SetActive(GlobalVariables.ChoosedMicrophone > 1); };
		tmpChoosedMicrophone=GlobalVariables.ChoosedMicrophone;
	}
	private void GetSpring ()
	{ 
		spring  = GameObject.Find("ScrollView").GetComponent<SpringPanel>();
		Debug.Log("GetSpring");
	}
	private void GoLeft ()
	{
		if(GlobalVariables.ChoosedMicrophone>1){
			// With microphones numbered from 1, the previous one is child ChoosedMicrophone-2; for
			// microphone 3 that is child 1.
			centr.CenterOn(GameObject.Find("ScrollView").transform.GetChild(GlobalVariables.ChoosedMicrophone-2));
		}
	}
	private void GoRight ()
	{ 
		if(GlobalVariables.ChoosedMicrophone<4){
			// The next microphone is child ChoosedMicrophone, and the bound of 4 allows four
			// microphones.
			centr.CenterOn(GameObject.Find("ScrollView").transform.GetChild(GlobalVariables.ChoosedMicrophone));
		}
	}
	private void Update(){
		if((currentLine = PlayerPrefs.GetInt("comcurrentLine"))!=-1)
		{
			if (GameObject.Find("RecList").transform.childCount > currentLine && !GlobalVariables.FullScreenBannerShow)
			{
				GameObject.Find("RecList").transform.GetChild(currentLine).gameObject.GetComponent<GlowLineElementWhenIChoosing>().OnPress(true);
			}
			// Cleared even while a banner shows, so the command is dropped rather than deferred.
			PlayerPrefs.SetInt("comcurrentLine",-1);
		}
		
		if(PlayerPrefs.GetInt("comright")!=0)
		{
			if(!GlobalVariables.FullScreenBannerShow)
				GoRight();
			PlayerPrefs.SetInt("comright",0);
		}
		if(PlayerPrefs.GetInt("comleft")!=0)
		{
			if(!GlobalVariables.FullScreenBannerShow)
				GoLeft();
			PlayerPrefs.SetInt("comleft",0);
		}

		if(GlobalVariables.ChoosedMicrophone != tmpChoosedMicrophone)
		{
			tmpChoosedMicrophone = GlobalVariables.ChoosedMicrophone;			
			PlayerPrefs.SetInt("fmicNumber", tmpChoosedMicrophone);
		}


		// Keys write the same flags Update reads, so they act next frame; comsave, complay and
		// comrec go unread here.
		if(Input.GetKeyDown("9")){			
			PlayerPrefs.SetInt("comright",1);
		}
		if(Input.GetKeyDown("8")){			
			PlayerPrefs.SetInt("comleft",1);
		}
		if(Input.GetKeyDown("7")){
			PlayerPrefs.SetInt("comcurrentLine",1);
		}
		if(Input.GetKeyDown("6")){
			PlayerPrefs.SetInt("comsave",1);
		}
		
		if(Input.GetKeyDown(KeyCode.P)){	
			PlayerPrefs.SetInt("complay",1);
			Debug.Log(PlayerPrefs.GetInt("fplay"));
		}
		if (Input.GetKeyDown(KeyCode.R)){	
			PlayerPrefs.SetInt("comrec",1);
		}
	}
}
