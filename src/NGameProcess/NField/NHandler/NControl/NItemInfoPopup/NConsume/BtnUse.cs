namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume
{
	/// <summary>
	/// Use button of the bag consumable panel: uses the focused item as the consumable info
	/// panel's use button does.
	/// </summary>
	public class BtnUse : NItemInfoConsume.Use
	{
	}
}
