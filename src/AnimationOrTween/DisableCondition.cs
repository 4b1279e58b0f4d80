namespace AnimationOrTween
{
	/// <summary>
	/// Tweening source can write DisableCondition -1 to specify, whether the game object should be disabled if the animation has finished in reverse direction.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Negative means reverse and positive means forward; zero never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
