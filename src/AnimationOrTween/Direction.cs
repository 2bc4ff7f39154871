namespace AnimationOrTween
{
	/// <summary>
	/// Whether the tween should play forward (1), be toggled (0), or play in reverse (-1).
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are negatives of each other. Toggle is 0, the default.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
