namespace AnimationOrTween
{
	/// <summary>
	/// Tweening source can specify what tween is supposed to do when activated.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are explicit, so reordering members leaves them unchanged.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
