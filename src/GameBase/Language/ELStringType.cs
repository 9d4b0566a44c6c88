namespace GameBase.Language
{
	/// <summary>
	/// How an LString's text is given: plain, a JSON object keyed by language name, or either
	/// (the login server's notice, type 1).
	/// </summary>
	public enum ELStringType
	{
		E_NONE = 0,
		E_CYPHER = 1,
		E_JSON = 2,
	}
}
