namespace NGameProcess.NField.NHandler.NControl.NItemInfoConsume
{
	/// <summary>
	/// Register button of the consumable panel: opens the quick slot registration for the focused
	/// item, as the new popup's register button does.
	/// </summary>
	public class Regist : NItemInfoPopup.NConsume.BtnRegist
	{
	}
}
