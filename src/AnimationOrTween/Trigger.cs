namespace AnimationOrTween
{
	/// <summary>
	/// Tween trigger specifies what tweens on the triggered game object should start playing when some action happens.
	/// Note that triggered objects have their own trigger settings.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// No explicit values: members count up from 0 in order, so an insertion shifts every later
		/// value.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
