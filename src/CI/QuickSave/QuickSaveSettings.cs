/*
 * Holds a security mode and a password; a new instance starts with the mode set to None.
 */
namespace CI.QuickSave
{
	/// <summary>
	/// Stores security settings.
	/// </summary>
	public class QuickSaveSettings
	{
		public QuickSaveSettings()
		{
			this.SecurityMode = SecurityMode.None;
		}
		
		public SecurityMode SecurityMode { get; set; }
		public string Password { get; set; }
	}
}
