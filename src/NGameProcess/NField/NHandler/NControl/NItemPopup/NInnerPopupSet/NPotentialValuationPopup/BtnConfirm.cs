/*
 * Requests the first potential valuation of an item when the confirm button is released. It
 * returns silently if the item is already valued or if its grade has no entry in the cost table.
 * If the bag's money is below the popup's CurrentMetho, it shows the shortfall as a notice;
 * otherwise it sends the valuation request.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialValuationPopup
{
	using NGameObject.NControl.NItemPopup.NData;
	using NGameProcess.NField.NFunction.NUI;
	using Logic.NFeature;
	using Logic.NPerform.NGame.NItem;
	using System;

	public class BtnConfirm
		: NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public	BtnConfirm(NGameObject.NControl.NItemPopup.NData.Info info) { this.info = info; }

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			Item feature = info.ItemFeature;
			if (feature.Equip.GetValued())
				return;

			System.UInt16 grade = feature.Equip.GetPotentialGrade();
			// A grade missing from InfoTree means there is no cost row for it, so nothing is sent.
			if (false == feature.Base.Flyweight.Equip.Potential.CostRef.InfoTree.ContainsKey(grade))
				return;

			int metho = field.ItemPopupPotentialValuationPopup.Control.CurrentMetho;
			if (Logic.Static.Entity.User.Bag.Money < metho)
			{
				// The difference is negative here and is negated for display. For example, money
				// of 800 against a cost of 1000 gives -200, and the notice shows 200.
				long lackMetho = Logic.Static.Entity.User.Bag.Money - metho;
				SystemMessage.Notify("ItemPopup_Potential_Potential_Lack_Metho", lackMetho * -1);
				return;
			}

			QA_ValuationItem.Send(feature.Base.ItemNo);
		}
	}
}
