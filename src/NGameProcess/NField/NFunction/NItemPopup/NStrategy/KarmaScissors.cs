/*
 * Supplies the item-popup behaviour for karma scissors: a Consumable popup, the KarmaScissors use
 * button, no required level, and a description that is the item's language message used as is.
 */
using System;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	public class KarmaScissors: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region Constructor
		public KarmaScissors()
		{
		}
#endregion		
		
		
#region IStrategy implement
		public string Type
		{
			get
			{
				return "KarmaScissors";
			}
		}
		
		
		public PopupType GetPopupType(Info info)
		{
			return PopupType.Consumable;
		}
		
		
		public BtnUseHandleType GetBtnUseHandle(Info info)
		{
			return BtnUseHandleType.KarmaScissors;
		}
		
		
		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			// The client item row's Description code selects the language entry.
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight wrapper = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(item.Description);

            string str = string.Empty;
            // The message is returned without formatting, so any placeholder in it appears exactly
            // as written. A missing entry gives an empty string.
            if (wrapper != null)
            {
                str = wrapper.Msg.Value;
            }
            return str;
		}
		
		
		public bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			// The false result signals that there is no required level.
			requiredLevel = 0;
			return false;
		}
#endregion IStrategy implement
	}
}
