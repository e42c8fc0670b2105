/*
 * Holds the revive popup's buttons and texts and keeps the item revive buttons in step with the
 * bag each frame. LateUpdate hides VisibleSet while the field has a CristalShop. Otherwise, for an
 * item-priced world revive, it reads the period item stack counts for the revive and hyper revive
 * items. When a count differs from the label already shown, it swaps in a ReviveDirect handler
 * built from whether any items are held, then updates the label.
 */
using Logic;
using CashRevive = Logic.NTable.NFlyweight.NShop.CashRevive;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NHandler.NControl;
using NGameProcess.NField.NHandler.NControl.NRevivePopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{ 
    
	public class RevivePopup : IControl
    {
        #region Member/Nested
		public CUIButton ReviveButton = null;
		public CUIButton CashReviveButton = null;
		public CUIButton CashHyperReviveButton = null;

		public CUIText RequiredCash = null;
		public CUIText RequiredCashHyper = null;

		public GameObject VisibleSet = null;

        public CUIText TextBuffFreezerItemCount = null;
        public CUIButton BuffFreezerItemUseButton = null;
        public GameObject CheckIconObject = null;
        #endregion

        #region Method
        public override void SetBackButton() 
		{
			StackControl.Push(this);
		}
        #endregion

        #region Unit Life Cycle
        public void Start()
		{
			if (NGameObject.NObject.Static.Instance.Field.CristalShop != null)
			{
				VisibleSet.SetActive(false);
			}
		}

		public void LateUpdate()
		{
			if (NGameObject.NObject.Static.Instance.Field.CristalShop != null)
			{
				VisibleSet.SetActive(false);
				return;
			}

			VisibleSet.SetActive(true);

			var agent = NGameObject.NObject.Static.Instance.Field.PC.LogicAgent;

			var flyweight = agent.Property.World.Flyweight.CashRevive;

			if (flyweight == null)
			{
				return;
			}

			if (flyweight.reviveItemCode == null)
			{
				return;
			}

			if (flyweight.eType != CashRevive.Flyweight.EType.Item)
			{
				return;
			}

			// Comparing with the label text rebuilds the handler only when the count changes; for
			// example, going from 1 to 0 sets ReviveDirect(false, false) once rather than every
			// frame.
			var quantity = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(flyweight.reviveItemCode);

			var label = RequiredCash.Label.text;

			if (quantity.ToString() != label)
			{
				if (quantity > 0)
				{
					CashReviveButton.Handler = new ReviveDirect(true, false);
				}
				else
				{
					CashReviveButton.Handler = new ReviveDirect(false, false);
				}

				RequiredCash.SetText(quantity.ToString());
			}

			// The hyper revive follows the same check, passing true as the second ReviveDirect
			// argument.
			quantity = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(flyweight.HyperReviveItemCode);
			label = RequiredCashHyper.Label.text;

			if (quantity.ToString() != label)
			{
				if (quantity > 0)
				{
					CashHyperReviveButton.Handler = new ReviveDirect(true, true);
				}
				else
				{
					CashHyperReviveButton.Handler = new ReviveDirect(false, true);
				}

				RequiredCashHyper.SetText(quantity.ToString());
			}

		}
        #endregion
    }
}
