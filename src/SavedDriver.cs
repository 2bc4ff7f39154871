using UnityEngine;
using System.IO;

/// <summary>
/// Lists the takes saved in persistentDataPath, one label per WAV file; takes in temp/ are not
/// listed.
/// </summary>
public class SavedDriver : MonoBehaviour
{
    public float CellHeight = 40f;

    void Start()
    {
        Renew();
    }

    public void Renew()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        int i = 0;
        string[] files = Directory.GetFiles(Application.persistentDataPath, "*.wav");
        System.Array.Sort(files);
        foreach (string file in files)
        {
            UILabel label = NGUITools.AddChild<UILabel>(gameObject);
            label.name = label.text = Path.GetFileName(file);
            label.transform.localPosition = new Vector3(0f, -i++ * CellHeight, 0f);
        }
    }
}
