/*
 * Starts a re-valuation attempt by checking preconditions in a fixed order before opening the
 * confirm popup. It does nothing while a confirm popup already exists. Otherwise it opens the fail
 * popup when no cube is selected, when the selected cube is not usable for the item's current
 * grade, or when currency or cubes are short. OpenFailPopup writes the fail message into the
 * shared info, and the same info object is passed to the confirm popup when every check passes.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup
{
	using NGameObject.NControl.NItemPopup.NData;
	using static NGameObject.NControl.NItemPopup.NData.ContentsData;
	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
	using Logic.NFeature;
	using ClientLogic.Table.NFlyweight.NLanguage;
	using System;

	public class Revaluation
		: NBase.NObject.IHandler
	{
		/// <summary>
		/// This info is supplied at construction. OpenFailPopup replaces its contents data, so
		/// after a failure the same object carries the fail data.
		/// </summary>
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public	Revaluation(NGameObject.NControl.NItemPopup.NData.Info info) { this.info = info;	}

		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A non-null confirm popup means one is already open, so a repeated press has no
			// effect.
			if (field.ItemPopupPotentialReValuationConfirmPopup != null)
			{
				return;
			}

			String cubeName = field.ItemPopupPotentialReValuationPopup.CubeName;
			int cubeIndex = field.ItemPopupPotentialReValuationPopup.CubeItemIndex;
			Item cubeItem = field.ItemPopupPotentialReValuationPopup.CubeItem;

			// An index of 0 is what the cube select popup's Close handler stores, so this check
			// catches both a cleared selection and no selection at all.
			if (0 >= cubeIndex)
			{
				OpenFailPopup(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray, "ItemPopup_PotentialReValuationFail_Not_Select_Cube");
				return;
			}

			bool usableFlag = false;
			Item item = field.ItemPopupPotentialReValuationPopup.Item;
			System.UInt16 grade = item.Equip.GetPotentialGrade();

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight;
			// The cost row is looked up by the item's current grade, and its Cube list holds the
			// cube codes allowed for that grade.
			Logic.NTable.NFlyweight.NPotential.PotentialCost.BinaryInfo costInfo = itemFlyweight.Equip.Potential.CostRef.InfoTree[grade];
			// A linear search stops at the first cube whose code index equals the selected index.
			foreach (Logic.NTable.NFlyweight.NPotential.PotentialCost.BinaryCube usableCube in costInfo.Cube)
			{
				if (cubeIndex == usableCube.CodeRef.Index)
				{
					usableFlag = true;
					break;
				}
			}

			if (false == usableFlag)
			{
				OpenFailPopup(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray, "ItemPopup_PotentialReValuationFail_Not_Use_Select_Cube");
				return;
			}
			
			int lackCube = field.ItemPopupPotentialReValuationPopup.lackCube;
			long lackMetho = field.ItemPopupPotentialReValuationPopup.lackMetho;

			// Negative values mean a shortfall. Currency is checked first, so when both are short
			// only the currency shortfall is reported.
			if (0 > lackCube || 0 > lackMetho)
			{
				String failMessage = String.Empty;

                if (0 > lackMetho)
                {
                    failMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_PotentialRetry_Fail_Lack_Metho");
					// The shortfall is negated for display. For example, a lackMetho of -150 fills
					// the message with 150.
					failMessage = string.Format(failMessage, (lackMetho * -1));
                }
                else if (0 > lackCube)
                {
                    failMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemPopup_PotentialRetry_Fail_Lack_Cube");
					// The cube message takes the cube name and the positive count that is missing.
					failMessage = string.Format(failMessage, cubeName, (lackCube * -1));
                }

                // The colour is passed as an empty string because the message text is used as it
                // is.
                OpenFailPopup(string.Empty, failMessage);
				return;
			}
			
			Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialReValuationConfirmPopup, info);
		}

		/// <summary>
		/// Wraps the colour and message in fail data, stores it on the shared info and opens the
		/// fail popup with that info.
		/// </summary>
		private void OpenFailPopup(string color, String failMessage)
		{
			PotentialReValuationFailData failData = new PotentialReValuationFailData(color, failMessage);
			info.SetContentsData(failData);

			Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialReValuationFailPopup, info);
		}
	}
}
