using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Skill potions use the consumable layout and need the potion's level.
	/// </summary>
	public class SkillPotion: Consumable
	{
		public override string Type { get { return "SkillPotion"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.SkillPotion; }

		public override bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			requiredLevel = itemFlyweight.SkillPotion.Level;
			return true;
		}
	}
}
