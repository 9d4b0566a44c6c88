namespace SevenZip.CommandLineParser
{
	/// <summary>	
	/// The type of switch.
	/// </summary>
    public enum SwitchType
    {
		/// <summary>
		/// No additional parameters.
		/// </summary>
        Simple,
        /// <summary>
        /// Switch that may carry a trailing minus sign; values are implicit, so keep the order.
        /// </summary>
        PostMinus,
		/// <summary>
		/// Parameter with additional value.
		/// </summary>
        LimitedPostString,
		/// <summary>
		/// Parameter with additional value.
		/// </summary>
        UnLimitedPostString,
		/// <summary>
		/// Parameter with additional value.
		/// </summary>
        PostChar
    }
}
