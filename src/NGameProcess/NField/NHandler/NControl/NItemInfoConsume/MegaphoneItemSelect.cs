namespace NGameProcess.NField.NHandler.NControl.NItemInfoConsume
{
	/// <summary>
	/// Select button of the consumable panel opened from the megaphone item list.
	/// </summary>
	public class MegaphoneItemSelect : NItemInfoEtc.MegaphoneItemSelect
	{
	}
}
