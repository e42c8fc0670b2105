/*
 * Closes the bag sub-equip popup on release by handing off to the UI function's Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NBagSubEquipPopup
{
	public class Close : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.NUI.BagSubEquipPopup.Close();
		}
	}
}
