/*
 * Marks pets for the item popup with the Pet popup type, no use button, an empty description and
 * no required level.
 */
using System;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	public class Pet: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region Constructor
		public Pet()
		{
		}
#endregion


#region IStrategy implement
		public string Type
		{
			get
			{
				return "Pet";
			}
		}
		
		
		public PopupType GetPopupType(Info info)
		{
			return PopupType.Pet;
		}
		
		
		public BtnUseHandleType GetBtnUseHandle(Info info)
		{
			return BtnUseHandleType.None;
		}
		
		
		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			return string.Empty;
		}
		
		
		public bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			// The false result signals that there is no required level; the 0 only fills the out
			// parameter.
			requiredLevel = 0;
			return false;
		}
#endregion IStrategy implement
	}
}
