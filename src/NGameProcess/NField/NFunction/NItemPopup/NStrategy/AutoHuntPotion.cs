using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Auto hunt potions use the consumable layout and need the potion's level.
	/// </summary>
	public class AutoHuntPotion: Consumable
	{
		public override string Type { get { return "AutoHuntPotion"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.AutoHuntPotion; }

		public override bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			requiredLevel = itemFlyweight.AutoHuntPotion.Level;
			return true;
		}
	}
}
