namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup
{
	/// <summary>
	/// Confirm of the appraisal question: the appraisal of the popup's item is requested when the
	/// bag holds the price in force; the reply starts the appraisal view.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.PotentialValuationPopup == null || field.PotentialValuationPopup.Item == null)
				return;

			if (Logic.Static.Entity.User.Bag.Money < field.PotentialValuationPopup.Control.CurrentMetho)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_LackMoney");
				return;
			}

			Logic.NPerform.NGame.NItem.QA_ValuationItem.Send(field.PotentialValuationPopup.Item.Base.ItemNo);
		}
	}
}
