/*
 * Handles release of the register button by opening the quick-slot registration popup for the
 * item's type data.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info
{
	public class BtnRegist : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnRegist(NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.info = info;
		}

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
			// A popup with no item does nothing on release.
			if (this.info.ItemFeature == null)
			{
				return;			
			}

			// The popup receives the item's flyweight, not the item instance.
			NGameProcess.NField.NFunction.ItemQuickSlotRegistPopup.Open(this.info.ItemFeature.Base.Flyweight);
		}
	}
}
