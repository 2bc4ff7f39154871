using UnityEngine;
using System.Collections;

/// <summary>
/// Choosing a line makes it glow alone and loads its WAV into "RecordAudioSource".
/// </summary>
public class GlowLineElementWhenIChoosing : MonoBehaviour
{
    public string GlowSprite = "LineGlow";
    public string NormalSprite = "Line";

    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            foreach (GameObject line in GameObject.FindGameObjectsWithTag("Line"))
            {
                line.GetComponent<UISprite>().spriteName = NormalSprite;
            }
            GetComponent<UISprite>().spriteName = GlowSprite;
            StartCoroutine(LoadRecord());
        }
    }

    /// <summary>
    /// Waits while the saver writes, so the file is whole when it is read.
    /// </summary>
    IEnumerator LoadRecord()
    {
        SavWav saver = Camera.main.GetComponent<SavWav>();
        while (saver.SavingPanel.activeSelf)
        {
            yield return null;
        }

        WWW www = new WWW("file://" + GetComponent<LineSoundBank>().RecordPath);
        yield return www;
        if (www.error == null)
        {
            GameObject.Find("RecordAudioSource").GetComponent<AudioSource>().clip = www.GetAudioClip(false, false, AudioType.WAV);
        }
        else
        {
            Debug.Log(www.error);
        }
    }
}
