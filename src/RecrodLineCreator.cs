/*
 * Each AddLine raises the shared take count and builds a line carrying a collider, a sprite, a
 * path holder, selection behaviour, two labels and a Delete child. It then stores the line in
 * GlobalVariables.LastLine and has the column laid out again.
 */
using UnityEngine;

/// <summary>
/// Adds one line to the takes list; the recorder fills in its labels and path.
/// </summary>
public class RecrodLineCreator : MonoBehaviour
{
    public void AddLine()
    {
        GlobalVariables.AmountOfRecords++;

        GameObject line = NGUITools.AddChild(gameObject);
        line.name = "Line" + GlobalVariables.AmountOfRecords;
        // The Line tag is how GlowLineElementWhenIChoosing finds every line to reset its sprite.
        line.tag = "Line";
        line.AddComponent<BoxCollider>();
        line.AddComponent<UISprite>();
        line.AddComponent<LineSoundBank>();
        line.AddComponent<GlowLineElementWhenIChoosing>();
        NGUITools.AddChild<UILabel>(line).name = "RecordTxt";
        NGUITools.AddChild<UILabel>(line).name = "LengthTxt";

        GameObject delete = NGUITools.AddChild(line);
        delete.name = "Delete";
        delete.AddComponent<BoxCollider>();
        delete.AddComponent<DeleteRecord>();

        GlobalVariables.LastLine = line;
        GetComponent<GridReposition>().DoReposition(0f);
    }
}
