/*
 * Writes an AudioClip to disk as a 16-bit PCM WAV. Save completes the file name, starts a
 * coroutine and returns the final path at once. The coroutine writes a placeholder header, then
 * streams samples in 2048-float blocks converted to Int16, yielding on some blocks to update a
 * progress panel. At the end it rewrites the header with the real length. fileStream and
 * pintOutputRate are instance fields set by each save, and quitting deletes the files in /temp.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class SavWav : MonoBehaviour
{
	public GameObject SavingPanel;
	public UIProgressBar ProgressBar;
	public UILabel SavingLabel;
	
	SavedDriver SavedList;

	void Start()
	{
		SavedList = GameObject.FindGameObjectWithTag("SavedList").GetComponent<SavedDriver>();
	}

	const int headerSize = 44;
	const int bufferSize = 1024 * 2;
	
	/// <summary>
	/// Fraction from 0 to 1, shown on the progress bar and label.
	/// </summary>
	public static float progress;

	int pintOutputRate;
	FileStream	fileStream;

	public string Save(AudioClip clip, string path)
	{
		try
		{
			if (!path.ToLower().EndsWith(".wav"))
			{
				// For example, "tempRecord" becomes "tempRecord" plus an underscore, the current
				// time in a 12-hour clock format, and ".wav".
				path += DateTime.Now.ToString("_MM-dd-yy_hh-mm-ss") + ".wav";
			}
			StartCoroutine(SaveAudioFileRoutine(clip, CombinePath(path)));
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
		}
		return CombinePath(path);
	}

	// ---- MEMORY MAP ---- //
	string CombinePath(string path)
	{
		// Path.Combine returns a rooted second argument unchanged, so an absolute path like the
		// one from MicrophoneRecord passes straight through.
		return Path.Combine(Application.persistentDataPath, path);
	}
	/// <summary>
	/// Returns the first of three directories that exists, or an empty string if none does.
	/// </summary>
	string GetAndroidMemoryCardPath()
	{
		if (Directory.Exists("/storage/extSdCard/"))
		{
			return "/storage/extSdCard/";
		}
		else if (Directory.Exists("/storage/sdcard0/"))
		{
			return "/storage/sdcard0/";
		}
		else if (Directory.Exists("/sdcard/"))
		{
			return "/sdcard/";
		}
		return string.Empty;
	}


	IEnumerator SaveAudioFileRoutine(AudioClip clip, string path)
	{
		pintOutputRate = clip.frequency;
		//Try to open the file stream
		try
		{
			fileStream = new FileStream(path, FileMode.Create);
			//Write the header for the Wav file
			WriteHeader(0, pintOutputRate);
		}
		catch (IOException e)
		{
			Debug.LogException(e);
			yield break;
		}

		SavingPanel.SetActive(true);
		int position = 0;
		int total = clip.samples * clip.channels;
		while (position < total)
		{
			float[] buffer;
			// The final block may hold fewer than 2048 floats.
			if (position > total - bufferSize) //Last copy we might not have bufferSize
			{
				buffer = new float[total - position];
			}
			else //Fill the buffer
			{
				buffer = new float[bufferSize];
			}

			// GetData offsets count frames, so the float position is divided by the channel count.
			clip.GetData(buffer, position / clip.channels);
					
			ConvertAndWrite(buffer);

			position += bufferSize;
			
			// The progress fields update and a frame is yielded only when the thousandths count is
			// a multiple of 20; with a total of 40960, position 4096 gives 100 and yields, while
			// 2048 gives 50 and does not.
			if ((int)(1000f*position/total)%20 == 0)
			{
				progress = Mathf.Clamp((float)(bufferSize*20 + position)/total, 0.0f, 1.0f);
				ProgressBar.value = progress;
				SavingLabel.text = string.Format("Saving...\n{0:00}%", progress*100);
				yield return null;
			}
			
		}

	
		long length = fileStream.Length;
		fileStream.Position = 0;
		// With the final length known, the header now gets the RIFF size (length minus 8) and the
		// data size (length minus 44).
		WriteHeader(length, pintOutputRate);
		if (fileStream != null)
		{
			fileStream.Close();
		}
		
		SavingPanel.SetActive(false);
		SavedList.Renew();

		// Paths containing "temp" skip the save-panel animation.
		if (!path.Contains("temp"))
		{
			GameObject.Find("SavePanel").GetComponent<TweenAlpha>().ResetToBeginning();
			GameObject.Find("SavePanel").GetComponent<TweenAlpha>().Play();
		}

		SaveComplete(path);
	}
	
	public void SaveComplete(string path)
	{
	}
	
	/// <summary>
	/// Scales each float by 32767 and truncates, so 0.5 becomes 16383, then writes two bytes per
	/// sample in BitConverter's byte order.
	/// </summary>
	void ConvertAndWrite(float[] dataSource)
	{
		short[] intData	= new short[dataSource.Length*2];
		byte[] bytesData = new byte[dataSource.Length*2]; //New, we need to alllocate bytes

		int rescaleFactor = 32767; //To convert float to Int16
		
		for (int i = 0; i < dataSource.Length; i++)
		{
			intData[i] = (short) (dataSource[i] * rescaleFactor);
			byte[] byteArr = BitConverter.GetBytes(intData[i]);
			byteArr.CopyTo(bytesData, i * 2);
		}
		fileStream.Write(bytesData, 0, bytesData.Length);
	}

	/// <summary>
	/// Writes the 44-byte header with a fixed 2 channels, 16 bits, a block size of 4 and a byte
	/// rate of the rate times 4; at 44100 this is 176400 bytes per second.
	/// </summary>
	void WriteHeader(long length = 0, int outputRate = 44100)
	{
		fileStream.Seek(0, SeekOrigin.Begin); //Back to the beginning

		byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
		fileStream.Write(riff, 0, 4);

		// Only the first four of the long's eight bytes are written.
		byte[] chunkSize = BitConverter.GetBytes(length - 8);
		fileStream.Write(chunkSize, 0, 4);

		byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
		fileStream.Write(wave, 0, 4);

		byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
		fileStream.Write(fmt, 0, 4);

		byte[] subChunk1 = BitConverter.GetBytes(16);
		fileStream.Write(subChunk1, 0, 4);

		UInt16 two = 2;
		UInt16 one = 1;

		byte[] audioFormat = BitConverter.GetBytes(one); //Audio Format = 1 for PCM
		fileStream.Write(audioFormat, 0, 2);

		byte[] numChannels = BitConverter.GetBytes(two);
		fileStream.Write(numChannels, 0, 2);

		byte[] sampleRate = BitConverter.GetBytes(outputRate); //Hz rate
		fileStream.Write(sampleRate, 0, 4);

		byte[] byteRate = BitConverter.GetBytes(outputRate * 4); //Number of Bytes/Sec
		fileStream.Write(byteRate, 0, 4);

		UInt16 blockAlign = 4; //No of channels * Number of Bytes per sample
		byte[] blocksAlign = BitConverter.GetBytes(blockAlign);
		fileStream.Write(blocksAlign, 0, 2);

		UInt16 bps = 16;
		byte[] bitPerSample = BitConverter.GetBytes(bps);
		fileStream.Write(bitPerSample, 0, 2);

		byte[] dataString = System.Text.Encoding.UTF8.GetBytes("data");
		fileStream.Write(dataString, 0, 4);

		byte[] subChunk2 = BitConverter.GetBytes(length - headerSize);
		fileStream.Write(subChunk2, 0, 4);
	}
	/// <summary>
	/// Counts 2 bytes per sample per channel and leaves out the header; 44100 stereo frames give
	/// 176400 bytes, about 0.168 MB.
	/// </summary>
	public float GetEstimatedWavSizeMB(AudioClip clip)
	{
		return ((clip.samples*clip.channels*2) / 1024.0f) / 1024.0f;
	}

	/// <summary>
	/// Deletes every file in /temp before removing the directory.
	/// </summary>
	void OnApplicationQuit()
	{
		if (Directory.Exists(Application.persistentDataPath + "/temp/"))
		{
			string[] temp = Directory.GetFiles(Application.persistentDataPath + "/temp/");
			foreach (string file in temp)
			{
				File.Delete(file);
			}
			
			Directory.Delete(Application.persistentDataPath + "/temp/");
		}
	}
}
