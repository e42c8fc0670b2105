namespace NGameProcess.NField.NHandler.NControl.NItemInfoConsume
{
	/// <summary>
	/// Sell/drop button of the consumable panel: the same drop view as the etc panel.
	/// </summary>
	public class Drop : NItemInfoEtc.Drop
	{
	}
}
