/*
 * Supplies the item-popup behaviour for fever buff potions: a Consumable popup, the
 * FeverBuffPotion use button, and a required level from the potion's Level. The description
 * formats the potion's gauge value into the item's language message.
 */
using System;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	public class FeverBuffPotion: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region Constructor
		public FeverBuffPotion()
		{
		}
#endregion		
		
		
#region IStrategy implement
		public string Type
		{
			get
			{
				return "FeverBuffPotion";
			}
		}
		
		
		public PopupType GetPopupType(Info info)
		{
			return PopupType.Consumable;
		}
		
		
		public BtnUseHandleType GetBtnUseHandle(Info info)
		{
			return BtnUseHandleType.FeverBuffPotion;
		}
		
		
		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			// The language entry is found through the client item row's Description code; if it is
			// missing, the result is empty.
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight wrapper = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(item.Description);

            if (wrapper == null)
			{
                return string.Empty;
            }

			// Gauge fills placeholder {0}.
			return string.Format(wrapper.Msg.Value, itemFlyweight.FeverBuffPotion.Gauge);
		}
		
		
		public bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			// Always reports a required level, namely the potion's Level.
			requiredLevel = itemFlyweight.FeverBuffPotion.Level;
			return true;
		}
#endregion IStrategy implement
	}
}
