namespace MibeNo
{
	/// <summary>
	/// Outcome of a database logon check by UserValidator. Unknown is 0: the checker sets it before
	/// the logon, and any exception replaces it.
	/// </summary>
	public enum LogonResult
	{
		Unknown,
		Success,
		InvalidLogon,
		MissingDatabase,
		WrongVersion,
		NotAnAdmin
	}
}
