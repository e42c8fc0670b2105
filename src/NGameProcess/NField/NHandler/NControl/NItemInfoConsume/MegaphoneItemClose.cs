namespace NGameProcess.NField.NHandler.NControl.NItemInfoConsume
{
	/// <summary>
	/// Close button of the consumable panel opened from the megaphone item list.
	/// </summary>
	public class MegaphoneItemClose : NItemInfoEtc.MegaphoneItemClose
	{
	}
}
