/*
 * Toggles a TweenPosition on click: Start sets it to slide from the current position to x = 0 at
 * the same height and depth, and each click plays it forward or back in turn.
 */
using UnityEngine;
using System.Collections;

public class TestSoundAdd : MonoBehaviour {

    public TweenPosition Obj;

    private bool visible;

	// Use this for initialization
	void Start () {
        Obj.from = new Vector3(Obj.transform.localPosition.x, Obj.transform.localPosition.y, Obj.transform.localPosition.z);
        Obj.to = new Vector3(0f, Obj.transform.localPosition.y, Obj.transform.localPosition.z);
        visible = true;

    }
    void OnClick()
    {
        Debug.Log("Click test button");
        if (visible)
            Obj.PlayForward();
        else
            Obj.PlayReverse();
        visible = !visible;
    }
    IEnumerator Example()
    {
        print(Time.time);
        // Suspends for five seconds, so the two printed times differ by about five.
        yield return new WaitForSeconds(5);
        print(Time.time);
    }
}
