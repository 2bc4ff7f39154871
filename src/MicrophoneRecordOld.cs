/*
 * Records from the first microphone at twice the output sample rate while counting elapsed time.
 * It stops when the element's event flag says so. On stop it trims the capture in place, adds a
 * list line labelled with the record number and length, and gives the clip to the audio sources.
 * Update turns the StateOfTheElement flag into StartRecording or StopRecording. TrimClip then
 * calls SaveClip, so a stop runs trim, list entry and source assignment in that order.
 */
using UnityEngine;
using System.IO;

public class MicrophoneRecordOld : MonoBehaviour {
	AudioClip clip;
	public bool recording;
	
	bool micIn = false;
	/// <summary>
	/// In seconds: the capture length passed to Microphone.Start and the cap on recordingTime.
	/// </summary>
	public int MAX_REC_TIME = 120;
	string deviceName;
	float recordingTime;
	GameObject globalVar;
	
	public GameObject TopPanel;
	public GameObject BottomPanel;
	
	public bool Init()
	{
		micIn = false;
		recording = false;
		
		if (Microphone.devices.Length > 0)
		{
			micIn = true;
			deviceName = Microphone.devices[0];
			Debug.Log(deviceName);
		}
		else
		{
			micIn = false;
			Debug.Log("Microphone not Connected");
		}
		
		return micIn;
	}
	
	
	
	void Start () 
	{
		globalVar = GameObject.Find("GlobalVar");
		recording = false;
		PlayerPrefs.SetInt("Button", 0);
	}
	
	
	
	void Update () 
	{
		// A stored value of 1 is replayed once as a press and release on this object's button,
		// then cleared.
		if (PlayerPrefs.GetInt("Button") == 1)
		{
			GetComponent<ButtonPressScript>().OnPress(true);
			GetComponent<ButtonPressScript>().OnPress(false);
			PlayerPrefs.SetInt("Button", 0);	
        }
		
		//** ---- Отключение и выключение записи ---- **//
		if (transform.GetComponent<StateOfTheElement>().EVENT_ACTIVE == true)
		{
			if (transform.GetComponent<StateOfTheElement>().ElementIsActive == true)///называраем нажатием на активность/деактивность элемента
			{
				if (GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().isPlaying)
				{
					GameObject.Find("Button_PLAY").GetComponent<ButtonPressScript>().OnPress(true);
					GameObject.Find("Button_PLAY").GetComponent<ButtonPressScript>().OnPress(false);
				}
				StartRecording();
			}
			else
			{	
				Debug.Log ("RecordHasBeenStoped");
				StopRecording();
			}
			transform.GetComponent<StateOfTheElement>().EVENT_ACTIVE = false;
		}
		
		
		if (recording)
		{
			// Clamped to the range 0 to MAX_REC_TIME; reaching the cap does not stop the take
			// here.
			recordingTime = Mathf.Clamp(recordingTime + Time.deltaTime, 0, MAX_REC_TIME);
		}
	}
	
	void TrimClip()
	{
		//Calculate the length of the clip in samples.
		int lengthSamples = (int) ((clip.samples/clip.length)*recordingTime); 
		
		//save the samples in the clip into an array of floats
		float[] tempSamples = new float[lengthSamples];
		clip.GetData(tempSamples, 0);
		
		//Create a new clip using those samples at the proper frequency and length
		clip = AudioClip.Create("RecordedSound", tempSamples.Length/2, 2, AudioSettings.outputSampleRate, false, false);
		
		//set clip data
		clip.SetData(tempSamples, 0);


		// Runs after the trim because the label reads the trimmed clip's length.
		SaveClip();
		
	}
	
	void SaveClip()
	{
		TweenAlpha recLabelTween = GameObject.Find("RecordLabel").GetComponent<TweenAlpha>();
		recLabelTween.enabled = false;
		GameObject.Find("RecordLabel").GetComponent<UILabel>().alpha = 0;
		
		GameObject.Find("RecList").GetComponent<RecrodLineCreator>().AddLine();
		GameObject line = GlobalVariables.LastLine;
		
		// Gives, for example, "Record 3 : 00:42".
		line.GetComponent<UILabel>().text = "Record " + GlobalVariables.AmountOfRecords + " : " + TimeToString(clip.length);
		
		line.GetComponent<LineSoundBank>().RecordPath = Application.persistentDataPath + "/temp/" + line.GetComponent<UILabel>().text;
		
		//sound switch
		GetComponent<AudioSource>().clip = clip;
	}
	
	public void StartRecording()
	{
		recording = true;
		// The capture rate is twice the output rate, matching TrimClip's layout of two channels at
		// the output rate.
		clip = Microphone.Start(deviceName, false, MAX_REC_TIME, AudioSettings.outputSampleRate*2);
		
		//записываем
		GameObject.Find("RecordLabel").GetComponent<TweenAlpha>().Play();
		GameObject.Find("RecordLabelOnListPanel").GetComponent<TweenAlpha>().Play();
		
		GameObject.Find("RecList").GetComponent<UIPanel>().alpha = 0;
		
		GlobalVariables.RecordStarted = true;
		
		
		//выключаем плей
		GameObject.Find("Button_PLAY").GetComponent<BoxCollider>().enabled = false;
		
		
		recordingTime = 0;
		
		// Before the first record is made, the top panel receives a press and release.
		if (GlobalVariables.FirstRecordHasBeenRecorded == false)
		{
			TopPanel.GetComponent<SizeOfTweenForPanel>().OnPress(true);
			TopPanel.GetComponent<SizeOfTweenForPanel>().OnPress(false);
		}
		
		GameObject.Find("ClipTime").GetComponent<UILabel>().alpha = 0;
		GameObject.Find("RecList").GetComponent<UIPanel>().alpha = 0;
		
		
		PlayerPrefs.SetInt("frec", 1);
	}
	public void StopRecording()
	{
		if (recording)
		{
			recording = false;
			Microphone.End(deviceName);
			GlobalVariables.RecordStarted = false;
			
			//записываем
			GameObject.Find("Button_PLAY").GetComponent<BoxCollider>().enabled = true;
			
			GameObject.Find("RecordLabelOnListPanel").GetComponent<TweenAlpha>().enabled = false;
			GameObject.Find("RecordLabelOnListPanel").GetComponent<UILabel>().alpha = 0;
			
			
			TrimClip();
			
			
			GlobalVariables.FirstRecordHasBeenRecorded = true;
			
			GameObject.Find("ClipTime").GetComponent<UILabel>().alpha = 1;
			
			if (GlobalVariables.BottomPanelReady)
			{
				GameObject.Find("RecList").GetComponent<UIPanel>().alpha = 1;
			}
			
			
			// Opens the bottom panel if it is not already active.
			if (BottomPanel.GetComponent<SizeOfTweenForPanel>().panelActive == false)
			{
				BottomPanel.GetComponent<SizeOfTweenForPanel>().OnPress(true);
			}
			
			// The flag was set just above, so the finished clip is handed to the record source
			// here.
			if (GlobalVariables.FirstRecordHasBeenRecorded)
			{
				GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().clip = clip;
			}
			
			
			
			PlayerPrefs.SetInt("frec", 0);
		}
		// The field is cleared after the trimmed clip has been given to the audio sources, which
		// keep their own references.
		clip = null;
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// A positive time under a second shows as "00:01", and hours appear only when nonzero; 3725 s
	/// gives hours 1, minutes 2 and seconds 5, so "1:02:05".
	/// </summary>
	private string TimeToString(float time)
	{
		if (time > 0 & time < 1.0)
		{
			return "00:01";
		}
		
		int hours =		(int)(time / 3600);
		int minutes =	(int)(time / 60) - hours * 60;
		int seconds = 	(int)time - minutes * 60 - hours * 3600; 
		
		string x = string.Empty;
		
		if (hours > 0)
		{
			x += hours + ":";
		}
		
		x += string.Format("{0:D2}:", minutes);
		
		x += string.Format("{0:D2}", seconds);
		
		return x;
	}
}
