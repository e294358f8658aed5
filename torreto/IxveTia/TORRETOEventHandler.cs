namespace torreto.IxveTia
{
	/// <summary>
	/// Follows the standard sender-plus-arguments event pattern, carrying TORRETOEventArgs.
	/// </summary>
	public delegate void TORRETOEventHandler(object sender, TORRETOEventArgs e);
}
