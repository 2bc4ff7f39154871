/*
 * Spins the object about Z by RotationSpeed degrees per physics step while Enable is set; with the
 * default 0.02 s step, a speed of 2 gives 100 degrees a second.
 */
using UnityEngine;

public class CircleRotation : MonoBehaviour
{

    public float RotationSpeed;
    public bool Clockwise;
    public bool Enable;
    // Use this for initialization
    void Start()
    {
        // Start forces the stopped state, so a StartRotation call made before Start is undone.
        Enable = false;

        if (Clockwise)
        {
            RotationSpeed = -RotationSpeed;
        }
    }
	void FixedUpdate () 
    {
        if (Enable)
        {
            transform.Rotate(new Vector3(0, 0, RotationSpeed));
        }
    }
    public void StopRotation()
    {
        Enable = false;
    }
    public void StartRotation()
    {
        Enable = true;
    }
}
