/*
 * Price popup for a potential valuation. Open takes the first item in the field's valuation
 * selection list, looks up its cost by the item's potential grade, and shows that cost. Update
 * then polls the hot time table each frame and swaps the price label between the plain originMetho
 * and a discounted HottimeMetho. CurrentMetho tracks whichever price is shown.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using Swift.Infra.Basis;
	using Swift.Infra.Clock;
	using NGameProcess.NField.NFunction;
	using Logic.NTable.NFlyweight.NPotential;
	using NGameObject.NObject.NField.NControl;
	
	public class PotentialValuationPopup : IControl
	{
		public CUIText ItemName;
		public CUIText Price;
		
		public CUIButton Btn_Confirm;
		public CUIButton Btn_Cancel;

		public GameObject HotTimeTag;

		[HideInInspector]
		public int originMetho;
		[HideInInspector]
		public int HottimeMetho;
		[HideInInspector]
		public int CurrentMetho;

		[HideInInspector]
		private int hottimeType = 4005;

		public override void SetBackButton()
		{
			StackBackButton.Push(Btn_Cancel);
		}

		public void Open()
		{			
			NGameObject.NObject.NField.NControl.PotentialValuation field = NObject.Static.Instance.Field.PotentialValuation;			
			// Takes List[0] of the selection list, so the list must hold at least one item when
			// Open is called.
			Logic.NFeature.Item item = field.Control.Valuation.SelectList.ItemList.List[0];
			
			ushort potentialGrade = item.Equip.GetPotentialGrade();
			// The cost table is keyed by potential grade, so items of the same base but different
			// grades can show different prices.
			PotentialCost.BinaryInfo potentialCostBinaryInfo = item.Base.Flyweight.Equip.Potential.CostRef.InfoTree[potentialGrade];
			Price.SetText(potentialCostBinaryInfo.Cost);
		}

		public void Update()
		{
			// HotTimeTag's active state serves as the flag: each branch runs once per transition,
			// not every frame. The hot time key is hottimeType.
			if(Logic.Static.HotTime.ValueTree.ContainsKey(hottimeType) && !HotTimeTag.activeSelf)
			{
				Logic.HotTime.Stock stock = Logic.Static.HotTime.ValueTree[hottimeType];
				HotTimeTag.SetActive(true);

				Percent value = new Percent(stock.value);
				// The discount is originMetho times the hot time percent, subtracted from
				// originMetho and truncated to int.
				HottimeMetho = (int)(originMetho - (originMetho*value));

				string origin = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)originMetho);
				string convert = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)HottimeMetho);

				// The original price is drawn in color and strike markup ahead of the discounted
				// price.
				Price.SetText("[777777][s]"+origin+"[/s][-] "+convert);
				CurrentMetho = HottimeMetho;
			}
			else if(!Logic.Static.HotTime.ValueTree.ContainsKey(hottimeType) && HotTimeTag.activeSelf)
			{
				HotTimeTag.SetActive(false);
				// Leaving hot time restores originMetho both on the label and in CurrentMetho.
				Price.SetText(originMetho);
				CurrentMetho = originMetho;
			}
		}
	}
}
