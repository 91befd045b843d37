namespace com.obrotro.wi.install.logging
{
	/// <summary>
	/// How serious a log message is. The order runs from ERROR to INFO: the logger writes a
	/// message when its severity is not above the logger's maximum severity.
	/// </summary>
	public enum MessageSeverity
	{
		ERROR,
		WARNING,
		INFO
	}
}
