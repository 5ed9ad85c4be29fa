namespace TelvaVia.ElementExtentions.StorageClasses.CNC.DataClasses
{
	/// <summary>
	/// The kind of machining command a CncCommandInfo holds.
	/// </summary>
	public enum CncCommand
	{
	}
}
