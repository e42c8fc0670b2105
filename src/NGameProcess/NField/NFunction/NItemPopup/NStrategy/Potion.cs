/*
 * Supplies the item-popup behaviour for potions: a Consumable popup, the Potion use button, and a
 * required level from the potion's Level. The description formats the level together with the
 * non-zero health and mana amounts into the item's language message.
 */
using System;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	public class Potion: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region Constructor
		public Potion()
		{
		}
#endregion


#region IStrategy implement
		public string Type
		{
			get
			{
				return "Potion";
			}
		}
		
		
		public PopupType GetPopupType(Info info)
		{
			return PopupType.Consumable;
		}
		
		
		public BtnUseHandleType GetBtnUseHandle(Info info)
		{
			return BtnUseHandleType.Potion;
		}
		
		
		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			// A missing language entry for the client item row's Description code makes the
			// description empty.
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight wrapper = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(item.Description);
			
			if (wrapper == null)
			{
                return string.Empty;
            }

            string str = string.Empty;
			int level = itemFlyweight.Potion.Level;
			int health = itemFlyweight.Potion.Health;
			int mana = itemFlyweight.Potion.Mana;

			// The level always fills {0}. Health 100 with mana 50 passes level, 100 and 50. Only
			// one non-zero amount passes level and that amount. Both zero leaves the description
			// empty.
			if (health != 0 && mana != 0)
			{
				str = string.Format(wrapper.Msg.Value, level, health, mana);
			}
			else if (health != 0)
			{
				str = string.Format(wrapper.Msg.Value, level, health);
			}
			else if (mana != 0)
			{
				str = string.Format(wrapper.Msg.Value, level, mana);
			}
			
			return str;
		}
		
		
		public bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			// Always reports a required level, namely the potion's Level.
			requiredLevel = itemFlyweight.Potion.Level;
			return true;
		}
#endregion IStrategy implement
	}
}
