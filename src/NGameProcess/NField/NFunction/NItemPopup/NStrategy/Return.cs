using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Return scrolls use the consumable layout and need the scroll's level.
	/// </summary>
	public class Return: Consumable
	{
		public override string Type { get { return "Return"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.Return; }

		public override bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			requiredLevel = itemFlyweight.Return.Level;
			return true;
		}
	}
}
