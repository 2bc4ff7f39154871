// Stand-in for the NGUI toolkit's tweens: while enabled, a tween moves its factor by
// deltaTime / duration towards the end of the direction played, applies it, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public AnimationCurve animationCurve;
    public float tweenFactor;
    int direction = 1;

    public void Play() { Play(true); }

    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        tweenFactor = direction < 0 ? 1f : 0f;
        Sample();
    }

    /// <summary>
    /// Plays once only: there is no delay, no loop or ping-pong style and no onFinished callback,
    /// all of which NGUI's tweener has.
    /// </summary>
    void Update()
    {
        tweenFactor = Mathf.Clamp(tweenFactor + (duration > 0 ? Time.deltaTime / duration : 1f) * direction, 0f, 1f);
        Sample();
        if (tweenFactor == (direction > 0 ? 1f : 0f)) enabled = false;
    }

    void Sample() { OnUpdate(animationCurve == null ? tweenFactor : animationCurve.Evaluate(tweenFactor)); }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor) { GetComponent<UIRect>().alpha = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1);
    public Vector3 to = new Vector3(1, 1, 1);

    protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }
}
