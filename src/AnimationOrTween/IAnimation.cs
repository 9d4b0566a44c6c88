namespace AnimationOrTween
{
	/// <summary>
	/// Direction the animation is currently playing in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, so the value can be used as a sign. Toggle is 0.
		/// </summary>
		Reverse	= -1,
		Toggle	= 0,
		Forward	= 1,
	}

	/// <summary>
	/// Action to perform when the object gets disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values match Direction: DisableAfterReverse is -1 like Reverse, and
		/// DisableAfterForward is 1 like Forward.
		/// </summary>
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}

	/// <summary>
	/// What to do if the game object is disabled when the animation gets activated.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so an unset condition does nothing.
		/// </summary>
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
