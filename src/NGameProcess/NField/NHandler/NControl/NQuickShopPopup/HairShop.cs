/*
 * From the quick shop popup, opens the beauty shop entry popup for a fixed dummy code and closes
 * the quick shop popup. The action is refused in instance worlds.
 */
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
	public class HairShop : NBase.NObject.IHandler
	{
		public HairShop()
		{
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
			// The world the user is in decides this; the battler state is not checked.
			bool isInstance = World.IsInstance(Logic.Static.Entity.User.Property.World.Flyweight);
			if (isInstance)
			{
				SystemMessage.Notify("BeautyShop_UnavailableWorld");
				return;
			}
			Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight =
					Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance
				.BinaryContainer.SearchCode("BeautyShop_Natalie_Warp");
			BeautyShop.OpenEnterPopup(flyweight, true);
			NGameProcess.NField.NFunction.QuickShopPopup.Close();
		}
	}
}
