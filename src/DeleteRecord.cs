/*
 * A click deletes one record row. It parses the RecordTxt label text after its first seven
 * characters and saves that number as RemoveLine, deletes the LineSoundBank's RecordPath file,
 * repositions the grid and destroys the row.
 */
using UnityEngine;
using System;
using System.IO;

public class DeleteRecord : MonoBehaviour
{
    public DeleteRecord() { }

    
    void OnClick()
    {
        int toRemove = Convert.ToInt32(transform.parent.FindChild("RecordTxt").GetComponent<UILabel>().text.Substring(7));
        PlayerPrefs.SetInt("RemoveLine", toRemove);

        File.Delete(GetComponentInParent<LineSoundBank>().RecordPath);

        transform.parent.GetComponentInParent<GridReposition>().DoReposition(0.1F);
        Destroy(transform.parent.gameObject);
    }
}
