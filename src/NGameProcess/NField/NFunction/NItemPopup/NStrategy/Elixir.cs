/*
 * Supplies the item-popup behaviour for elixirs: a Consumable popup, the Elixir use button and a
 * required level from the elixir's Level. The description formats the health and mana percentages
 * into the item's language message, and how many arguments it passes depends on which of them are
 * non-zero.
 */
using System;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;
using NGameProcess.NField.NFunction.NStrategy;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	public class Elixir: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region Constructor
		public Elixir()
		{
		}
#endregion


#region IStrategy implement
		public string Type
		{
			get
			{
				return "Elixir";
			}
		}
		
		
		public PopupType GetPopupType(Info info)
		{
			return PopupType.Consumable;
		}
		
		
		public BtnUseHandleType GetBtnUseHandle(Info info)
		{
			return BtnUseHandleType.Elixir;
		}
		
		
		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			// The language entry is found through the client item row's Description code; if it is
			// missing, the description is empty.
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight wrapper = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(item.Description);
			
			if (wrapper == null)
			{
                return string.Empty;
            }

            string str = string.Empty;
			int level = itemFlyweight.Elixir.Level;
			int healthPercent = itemFlyweight.Elixir.HealthPercent;
			int manaPercent = itemFlyweight.Elixir.ManaPercent;

			
			// Both at 30 passes a single argument 30. Health 30 with mana 20 passes 30 then 20.
			// Only one non-zero passes just that one. Both zero leaves the description empty.
			if (healthPercent != 0 && manaPercent != 0)
			{
				if (healthPercent == manaPercent)
				{
					str = string.Format(wrapper.Msg.Value, healthPercent);
				}
				else
				{
					str = string.Format(wrapper.Msg.Value, healthPercent, manaPercent);
				}
			}
			else if (healthPercent != 0)
			{
				str = string.Format(wrapper.Msg.Value, healthPercent);
			}
			else if (manaPercent != 0)
			{
				str = string.Format(wrapper.Msg.Value, manaPercent);
			}
			
			return str;
		}
		
		
		public bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			// Always reports a required level, namely the elixir's Level.
			requiredLevel = itemFlyweight.Elixir.Level;
			return true;
		}
#endregion IStrategy implement
	}
}
