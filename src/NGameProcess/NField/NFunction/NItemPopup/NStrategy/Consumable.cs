using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Popup strategy shared by the use items that differ only in their use button and level:
	/// the consumable layout, the raw language text as description, and the level of the item's
	/// own table part as the required level when it has one.
	/// </summary>
	public abstract class Consumable: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region IStrategy implement
		public abstract string Type { get; }


		public virtual PopupType GetPopupType(Info info)
		{
			return PopupType.Consumable;
		}


		public abstract BtnUseHandleType GetBtnUseHandle(Info info);


		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight wrapper = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(item.Description);

			return (wrapper == null) ? string.Empty : wrapper.Msg.Value;
		}


		/// <summary>
		/// Items without a level of their own report none.
		/// </summary>
		public virtual bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			requiredLevel = 0;
			return false;
		}
#endregion IStrategy implement
	}
}
