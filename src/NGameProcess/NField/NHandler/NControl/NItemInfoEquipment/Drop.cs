namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
	/// <summary>
	/// Drop button of the equipment panels: the same drop view as the etc panel.
	/// </summary>
	public class Drop : NItemInfoEtc.Drop
	{
	}
}
