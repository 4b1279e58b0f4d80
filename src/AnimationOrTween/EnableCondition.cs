namespace AnimationOrTween
{
	/// <summary>
	/// Tweening source can write EnableCondition 0 to specify, whether this component should do nothing if the target game object was deactivated.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so an unset field defaults to it.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
