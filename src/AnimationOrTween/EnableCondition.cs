namespace AnimationOrTween
{
	/// <summary>
	/// Determines whether Disabled objects need to be enabled before the animation plays
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so an unset value leaves disabled objects alone.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
