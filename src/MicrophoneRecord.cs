/*
 * Records from the first microphone into a 44100 Hz capture (clip), tracks the elapsed time each
 * frame, and on stop builds the finished take (clip2). On stop it mixes a selected noise clip into
 * the take, appends any stored overdub, and hands it to SavWav while adding a line to the record
 * list. Update turns the StateOfTheElement event flag into StartRecording or StopRecording and
 * also stops the take near MaxRecordingTime. Pause ends the capture and trims it into clip2;
 * Unpause starts a new capture, and the next trim appends it after clip2. Start must run first,
 * because it finds the UI objects and the saver.
 */
using UnityEngine;
using System.IO;

public class MicrophoneRecord : MonoBehaviour {
	public bool Recording;
	public bool Paused;
	
	
	/// <summary>
	/// Set by Init to whether any microphone device is present.
	/// </summary>
	bool micIn = false;
	/// <summary>
	/// In seconds: this is the buffer length passed to Microphone.Start and also the cap Update
	/// checks against.
	/// </summary>
	public int MaxRecordingTime = 600;
	string deviceName;

	GameObject globalVar;
	UILabel RecordingTimeTxt;
	UIWidget RecordingLine;
	OverdubBtn Overdub;
	
	public GameObject TopPanel;
	public GameObject BottomPanel;
	public ButtonPressScript PlayBtn;

	AudioClip clip;
	AudioClip clip2;
	/// <summary>
	/// Whole-take seconds, accumulated only while recording and not paused.
	/// </summary>
	float recordingTime;
	/// <summary>
	/// Seconds of the current capture segment since the last start or unpause; Pause resets it
	/// after trimming, and it sizes the segment that gets appended.
	/// </summary>
	float pauserTime;

	SavWav saver;

	/// <summary>
	/// Picks the first entry in Microphone.devices and reports whether one exists; it also clears
	/// Recording, so callers start a capture only when it returns true.
	/// </summary>
	public bool Init()
	{
		micIn = false;
		Recording = false;
		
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
		// Clears the replay flag so that Update does not fire a press left over from an earlier
		// session.
		PlayerPrefs.SetInt("Button", 0);
		RecordingLine = GameObject.FindGameObjectWithTag("RecordingLine").GetComponent<UIWidget>();
		RecordingTimeTxt = RecordingLine.gameObject.transform.FindChild("LengthTxt").GetComponent<UILabel>();
		Overdub = GameObject.FindGameObjectWithTag("OverdubBtn").GetComponent<OverdubBtn>();
		saver = Camera.main.GetComponent<SavWav>();

		Paused = false;
		Recording = false;
		clip2 = null;
		nulling();
	}
	
	
	
	void Update () 
	{
		// A stored value of 1 is replayed as a press and release on this object's button unless a
		// full-screen banner is showing; the flag is cleared either way, so it fires once.
		if (PlayerPrefs.GetInt("Button") == 1)
		{
			if (GlobalVariables.FullScreenBannerShow == false)
			{
				GetComponent<ButtonPressScript>().OnPress(true);
				GetComponent<ButtonPressScript>().OnPress(false);
			}
			
			PlayerPrefs.SetInt("Button", 0);
        }
		
		//** ---- Отключение и выключение записи ---- **//
		if (transform.GetComponent<StateOfTheElement>().EVENT_ACTIVE == true)
		{
			// An active element starts a take, first toggling the play button if the record source
			// is still playing; otherwise the take is stopped.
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
				Debug.Log ("RecordHasBeenStoped "+ transform.GetComponent<StateOfTheElement>().ElementIsActive);
				StopRecording();
			}
			// Consuming the flag makes each toggle act once instead of on every frame.
			transform.GetComponent<StateOfTheElement>().EVENT_ACTIVE = false;
		}
		
		
		if (Recording && !Paused)
		{
			// The take stops 0.1 s short of the buffer length; with 600, it ends once the total
			// passes 599.9 s.
			if (recordingTime + 0.1f < MaxRecordingTime)
			{
				recordingTime += Time.deltaTime;
				pauserTime += Time.deltaTime;
			}
			else
			{
				StopRecording();
			}
		}
	}

	/// <summary>
	/// Formats minutes and seconds with two decimals; for example, 75.5 gives "01 : 15.50".
	/// </summary>
	string TimeFormat(float t) {
		return Mathf.Floor(Mathf.Abs(t / 60)).ToString("00") + " : " + (t % 60).ToString("00.00");
	}
		
	/// <summary>
	/// Copies only the recorded part of the live capture into clip2; mono floats taken at 44100 per
	/// second are laid out as two channels at 22050 Hz, so the duration stays the same.
	/// </summary>
	void TrimClip()
	{
		//if clip is on
		if (clip)
		{
			//if single case
			if (!clip2)
			{
				// Drops the last frame's delta, with a 0.05 s floor; a 2 s take gives 88200 floats
				// and a clip2 of 44100 frames lasting 2 s.
				recordingTime = Mathf.Clamp(recordingTime - Time.deltaTime, 0.05f, recordingTime);

				float[] samples = new float[((int)(44100*recordingTime))];
				Debug.Log("nexttrim"+samples.Length);
				
				
				clip.GetData(samples, 0);

				clip2 = AudioClip.Create("RecordedSound", samples.Length/2, 2, 22050, false);
				clip2.SetData(samples, 0);
				
				samples = null;
				nulling();
			}
			
			//the multiple case
			else
			{
				//get samples from previous clip
				float[] samples = new float[clip2.samples*2];
				clip2.GetData(samples, 0);
				
				clip2 = null;
				// The earlier take is released before the new segment is read, so the two clips
				// are not both held.
				Resources.UnloadUnusedAssets();
				
				//get samples for new clip
				float[] samples2 = new float[(int)(44100 * pauserTime)];
				clip.GetData(samples2, 0);

				nulling();
				
				//make new clip for multiple records
				Debug.Log("nexttrim");
				// The new segment is written right after the earlier take.
				clip2 = AudioClip.Create("RecordedSound", (samples.Length+samples2.Length)/2, 2, 22050, false);
				clip2.SetData(samples, 0);
				// SetData offsets count frames, so the new segment starts at half the earlier
				// float count; for example, 88200 floats plus 44100 give 66150 frames, and the
				// second part starts at frame 44100.
				clip2.SetData(samples2, samples.Length/2);
				
				samples = null;
				samples2 = null;
				
				nulling();
			}
		}
	}
	
	/// <summary>
	/// Writes each mono sample into both the left and right slots, then replaces stereo through the
	/// ref with a 44100 Hz two-channel clip that has as many frames as mono had samples.
	/// </summary>
	void MonoToStereo(AudioClip mono, ref AudioClip stereo, bool killMono)
	{
		float[] samples = new float[mono.samples];
		mono.GetData(samples, 0);
		
		if (killMono)
		{
			mono = null;
			Resources.UnloadUnusedAssets();
		}
		
		float[] stereoSamples = new float[samples.Length*2];
		for (int i = 0; i < samples.Length; i++)
		{
			stereoSamples[2*i] = stereoSamples[2*i+1] = samples[i];
		}
		samples = null;
		
		stereo = null;
		Resources.UnloadUnusedAssets();
		
		stereo = AudioClip.Create("RecordedStereo", stereoSamples.Length/2, 2, 44100, false);
		stereo.SetData(stereoSamples, 0);
		
		stereoSamples = null;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Shortens the segment by the last frame's delta (at least 0.05 s), ends the capture and trims
	/// it into clip2, then zeroes pauserTime so the next segment is counted from its own start.
	/// </summary>
	public void Pause()
	{
		if (Recording)
		{
			pauserTime = Mathf.Clamp(pauserTime - Time.deltaTime, 0.05f, pauserTime);
			Microphone.End(deviceName);
			Paused = true;
			TrimClip();
			pauserTime = 0;
		}
	}
	public void Unpause()
	{
		// Only a paused take: one started or overdubbed since the pause records on as it is.
		if (Recording && Paused)
		{
			// A fresh capture starts at offset zero, which is where the next TrimClip reads from.
			clip = Microphone.Start(deviceName, false, MaxRecordingTime, 44100);
			Paused = false;
			Resources.UnloadUnusedAssets();

		}
	}
	/// <summary>
	/// Drops the live-capture reference and asks Unity to unload assets that are no longer
	/// referenced.
	/// </summary>
	public void nulling()
	{
		clip = null;
		Resources.UnloadUnusedAssets();
	}

	void SaveClip()
	{
		// ChoosedMicrophone is 1-based, so a value of 1 selects the first noise clip.
		AudioClip ClipForNoise = globalVar.GetComponent<GlobalVariables>().MicrophoneSounds[GlobalVariables.ChoosedMicrophone-1];
		
		clip2 = AddNoiseToClip(clip2, ClipForNoise);
		
		// Any overdub stored earlier already has its noise, so it is joined after the noise is
		// added to the current take, then released so it is not joined twice.
		if (OverdubBtn.TempClip != null)
		{
			Overdub.ConcatenateClips(ref clip2, OverdubBtn.TempClip);
			OverdubBtn.TempClip = null;
		}

		GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().clip = clip2;
		// AddLine is expected to set GlobalVariables.LastLine, which the labels below fill in.
		GameObject.Find("RecList").GetComponent<RecrodLineCreator>().AddLine();
    
		GameObject line = GlobalVariables.LastLine;

		line.transform.FindChild("RecordTxt").GetComponent<UILabel>().text = "Record " + GlobalVariables.AmountOfRecords;
		line.transform.FindChild("LengthTxt").GetComponent<UILabel>().text = TimeToString(clip2.length);

		// The saver writes under /temp, so that directory must exist first.
		if (!Directory.Exists(Application.persistentDataPath + "/temp"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/temp");
		}
		
		// Save returns the final path at once while a coroutine writes the file, so the file may
		// still be incomplete when RecordPath is set.
		line.GetComponent<LineSoundBank>().RecordPath = saver.Save(clip2, Application.persistentDataPath + "/temp/tempRecord");
	
		//sound switch
		GetComponent<AudioSource>().clip = clip2;
		line.GetComponent<GlowLineElementWhenIChoosing>().OnPress(true);
		clip2 = null;
		nulling();
		Debug.Log(1);
		
	}
	
	/// <summary>
	/// Stops any playback, clears both clips, opens a capture of MaxRecordingTime seconds, and
	/// locks play and save while enabling overdub until StopRecording reverses this.
	/// </summary>
	public void StartRecording()
	{
		if(Init())
		{
			if (PlayBtn.buttonPressed)
			{
				PlayBtn.MyOnPress(true);
			}
			
			nulling();
			clip2 = null;
			clip = Microphone.Start(deviceName, false, MaxRecordingTime, 44100);
			
			recordingTime = 0;
			pauserTime = 0;
			Recording = true;
			Paused = false;
			
			GameObject.Find("Button_PLAY").GetComponent<BoxCollider>().enabled = false;
			GameObject.Find("Button_SAVE").GetComponent<BoxCollider>().enabled = false;
			GameObject.Find("Button_OVERDUB").GetComponent<BoxCollider>().enabled = true;
		
			ShowRecordingProcess();

			PlayerPrefs.SetInt("frec", 1);
		}
	}
	public void StopRecording()
	{
		// The Recording guard turns repeated stops into no-ops.
		if (Recording)
		{
			Recording = false;
			// The capture must end before TrimClip, and TrimClip must run before SaveClip, because
			// SaveClip reads the clip2 that TrimClip builds.
			Microphone.End(deviceName);
			GlobalVariables.RecordStarted = false;
			
			GameObject.Find("Button_PLAY").GetComponent<BoxCollider>().enabled = true;
			GameObject.Find("Button_SAVE").GetComponent<BoxCollider>().enabled = true;
			GameObject.FindGameObjectWithTag("OverdubBtn").GetComponent<BoxCollider>().enabled = false;

			HideRecordingProcess();
			
			TrimClip();
			SaveClip();
			
			GlobalVariables.FirstRecordHasBeenRecorded = true;

			PlayerPrefs.SetInt("frec", 0);
		}
	}
	/// <summary>
	/// Whole minutes and seconds; 125.7 gives "02:05".
	/// </summary>
	private string TimeToString(float time)
	{
		return string.Format("{0:00}:{1:00}", (int)time / 60, (int)time % 60);
	}

	/// <summary>
	/// Adds the noise samples to clip1's samples one by one, looping the noise from its start; the
	/// result keeps clip1's frame count, channel count and frequency.
	/// </summary>
	AudioClip AddNoiseToClip(AudioClip clip1, AudioClip clip2)
	{
		int clip1samples = 	clip1.samples;
		int clip1channels = clip1.channels;
		int clip1Freq = 	clip1.frequency;
		
		float[] samples1 = new float[clip1samples*clip1channels];
		float[] samples2 = new float[clip2.samples*clip2.channels];
		float[] samples3 = new float[clip1samples*clip1channels];
		
		clip1.GetData(	samples1, 0);
		clip2.GetData(	samples2, 0);
		
		
		int clip2length = samples2.Length-1;
		int a = 0;
		int b = 0;
		while(a < clip1samples*clip1channels)
		{
			samples3[a] = samples1[a] + samples2[b];
			if (b == clip2length)
			{
				// Set to -1 so that the increment below brings it back to 0; with 2 noise floats,
				// b runs 0, 1, 0, 1, and so on.
				b = -1;
			}
			a++;
			b++;
		}
		
		AudioClip resultClip = AudioClip.Create("ResultClip", clip1samples, clip1channels, clip1Freq, false);
		resultClip.SetData(samples3, 0);
		
		return resultClip;
	}
	
	/// <summary>
	/// Disables taps on saved lines and lowers the scroll panel's top anchor by a quarter of its
	/// height to make room for the recording line; HideRecordingProcess restores both.
	/// </summary>
	void ShowRecordingProcess()
	{
		GameObject[] savedLines = GameObject.FindGameObjectsWithTag("Line");
		if (savedLines.Length > 0)
		{
			foreach (GameObject line in savedLines)
			{
				line.GetComponent<BoxCollider>().enabled = false;
			}
			UIPanel theScrollPanel = GameObject.FindGameObjectWithTag("TempListScrollWiev").GetComponent<UIPanel>();
			theScrollPanel.topAnchor.Set(theScrollPanel.topAnchor.relative, theScrollPanel.topAnchor.absolute - theScrollPanel.height/4);
			theScrollPanel.ResetAnchors();
			savedLines = null;
		}

		RecordingLine.alpha = 1;
		UpdateRecTimer();
		RecordingTimeTxt.GetComponent<TweenAlpha>().enabled = true;
		RecordingLine.transform.FindChild("RecordLabelOnListPanel").GetComponent<TweenAlpha>().enabled = true;
	}
			 
	void HideRecordingProcess()
	{
		GameObject[] savedLines = GameObject.FindGameObjectsWithTag("Line");
		
		if (savedLines.Length > 0)
		{
			foreach (GameObject line in savedLines)
			{
				line.GetComponent<BoxCollider>().enabled = true;
			}
			UIPanel theScrollPanel = GameObject.FindGameObjectWithTag("TempListScrollWiev").GetComponent<UIPanel>();
			theScrollPanel.topAnchor.Set(theScrollPanel.topAnchor.relative, 0.0f);
			theScrollPanel.ResetAnchors();
			savedLines = null;
			
		}
		
		RecordingLine.alpha = 0;
		Debug.Log ("Alpha 0");
		RecordingTimeTxt.GetComponent<TweenAlpha>().enabled = false;
		RecordingLine.transform.FindChild("RecordLabelOnListPanel").GetComponent<TweenAlpha>().enabled = false;
	}
			 
	/// <summary>
	/// Reschedules itself about once a second while Recording is set, so the timer chain ends after
	/// a stop.
	/// </summary>
	void UpdateRecTimer()
	{
		RecordingTimeTxt.text = string.Format("{0:00}:{1:00}", (int)recordingTime / 60, (int)recordingTime % 60);
		if (Recording)
		{
			Invoke("UpdateRecTimer", 1.001f);
		}
	}
	/// <summary>
	/// Ends the current capture, trims it and adds noise, then stores the result in
	/// OverdubBtn.TempClip or concatenates it with the clip already stored there, and opens a new
	/// capture with the timers zeroed.
	/// </summary>
	public void PrepareClipForOverdub()
	{
		if (Recording)
		{
			Recording = false;
			Microphone.End(deviceName);
			GlobalVariables.RecordStarted = false;

			TrimClip();
		
			AudioClip ClipForNoise = globalVar.GetComponent<GlobalVariables>().MicrophoneSounds[GlobalVariables.ChoosedMicrophone-1];
		
			clip2 = AddNoiseToClip(clip2, ClipForNoise);
		}

		if (OverdubBtn.TempClip == null)
		{
			Overdub.SetClipInTemp(clip2);
		}
		else
		{
			Debug.Log("Clip 2 length (MR):" +clip2.length + "");
			Debug.Log("Clip Temp length (MR):" +OverdubBtn.TempClip.length);
			Overdub.ConcatenateClips(ref clip2, OverdubBtn.TempClip);

			Debug.Log(clip2.length);
			Overdub.SetClipInTemp(clip2);

		}

		clip2 = null;
		nulling();


		if(Init())
		{
			if (PlayBtn.buttonPressed)
			{
				PlayBtn.MyOnPress(true);
			}
			
			nulling();
			clip2 = null;
			clip = Microphone.Start(deviceName, false, MaxRecordingTime, 44100);
			
			recordingTime = 0;

			pauserTime = 0;
			Recording = true;
			Paused = false;
		}


		Debug.Log (OverdubBtn.TempClip.length);
	}
}
