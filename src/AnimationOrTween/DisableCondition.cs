namespace AnimationOrTween
{
	/// <summary>
	/// Determines if the game object should be disabled after the animation is done playing in reverse.
	/// Intended for use in UIButtonActivate.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// DoNotDisable is 0, so an unset value never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
