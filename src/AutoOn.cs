using UnityEngine;

/// <summary>
/// Turns on three objects when Starter is called.
/// </summary>
public class AutoOn : MonoBehaviour
{
    public GameObject GO1, GO2, GO3;

public void Starter()
    {
      GO1.SetActive(true);
      GO2.SetActive(true);
      GO3.SetActive(true);
    }


// Update is called once per frame
void Update () {
	
	}
}
