using UnityEngine;

/// <summary>
/// Lays the children out in one column, in order.
/// </summary>
public class GridReposition : MonoBehaviour
{
    public float CellHeight = 60f;

    public void DoReposition(float seconds)
    {
        Invoke("Reposition", seconds);
    }

    void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            child.localPosition = new Vector3(0f, -i++ * CellHeight, 0f);
        }
    }
}
