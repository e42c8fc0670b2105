namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation
{
	/// <summary>
	/// Appraise button of the appraisal window: every selected item is sent for appraisal when the
	/// bag holds the total price.
	/// </summary>
	public class Valuation : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NControl.NTransactionSet.PotentialValuation valuation = NGameObject.NObject.Static.Instance.Field.PotentialValuation.Valuation;
			if (valuation.SelectList.Count <= 0)
				return;

			if (Logic.Static.Entity.User.Bag.Money < valuation.Metho)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_LackMoney");
				return;
			}

			foreach (Logic.NFeature.Item item in valuation.SelectList.ItemList.List)
				Logic.NPerform.NGame.NItem.QA_ValuationItem.Send(item.Base.ItemNo);
		}
	}
}
