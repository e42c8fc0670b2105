/*
 * Sends the re-valuation retry request with the item number and the selected cube's number, then
 * clears the selected cube. Until a cube is chosen again, later presses return at the null check
 * without sending anything.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NConfirmPopup
{
	using Logic.NFeature;
	using Logic.NPerform.NGame.NItem;

	public class Confirm
		: NBase.NObject.IHandler
	{
		public	Confirm() {}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			Item item = field.ItemPopupPotentialReValuationPopup.Item;
			Item cubeItem = field.ItemPopupPotentialReValuationPopup.CubeItem;
			if (cubeItem == null)
				return;

			QA_ValuationRetry.Send(item.Base.ItemNo, cubeItem.Base.ItemNo);

			// Clearing the cube here is what makes a repeated press return early.
			field.ItemPopupPotentialReValuationPopup.CubeItem = null;
		}
	}
}
