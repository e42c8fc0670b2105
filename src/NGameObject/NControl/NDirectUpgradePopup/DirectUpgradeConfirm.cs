/*
 * The confirm step of the direct-upgrade popup. SetPopup reads the use item and the target item
 * from field.DirectUpgradePopup, shows the upgrade message and the target's icon, wires the
 * buttons and registers the close button for back navigation. StartAnimation then plays the effect
 * and stores both levels, and LateUpdate hands those levels to SetPopup_Result once the effect
 * finishes.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;

using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup;

using NGameProcess.NField.NFunction.NDirectUpgrade;
using NGameObject.NObject;
using Logic.NFeature;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NDirectUpgradePopup
{
	public class DirectUpgradeConfirm : MonoBehaviour
	{
		public DirectUpgradeIcon icon;
		public CUIText TextUpgradeLevel;
		public CUIButton BtnClose;
		public CUIButton BtnCancel;
		public CUIButton BtnConfirm;

		public CUISpriteAnim Effect;
		bool EffectStart = false;
		int prevLv;
		int finalLv;

		public void SetPopup()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			// If either item is missing, the popup is closed instead of shown.
			if (field.DirectUpgradePopup.useItem == null || field.DirectUpgradePopup.targetItem == null)
			{
				NGameProcess.NField.NFunction.NDirectUpgrade.Common.Close();
				return;
			}

			Item targetItem = field.DirectUpgradePopup.targetItem;

			BinaryFlyweight flyweight = targetItem.Base.Flyweight.pair as BinaryFlyweight;

			// The message is filled in with the use item's Permill and DirectUpgradeLevel.
			string mean = string.Format(Language.Static.Instance.GetMessage("UIDirectUpgrade_Confirm_Message"),
				                          field.DirectUpgradePopup.useItem.Base.Flyweight.DirectUpgrade.Permill,
				                          field.DirectUpgradePopup.useItem.Base.Flyweight.DirectUpgrade.DirectUpgradeLevel);

			TextUpgradeLevel.SetText(mean);

			

			icon.SetIcon(ref targetItem);

			EffectStart = false;
			Effect.Disable();


			BtnClose.Handler = new CancleConfirm();
			BtnCancel.Handler = new CancleConfirm();
			BtnConfirm.Handler = new Confirm(field.DirectUpgradePopup.targetItem);

			StackBackButton.Push(BtnClose);

		}

		public void StartAnimation(int prevLv, int finalLv)
		{
			EffectStart = true;
			Effect.Enable();
			this.prevLv = prevLv;
			this.finalLv = finalLv;
		}

		void LateUpdate()
		{
			// Only SetPopup clears EffectStart, so SetPopup_Result is called on every frame that
			// the finished effect stays enabled.
			if(EffectStart)
			{
				if (Effect.IsFinished)
				{
					NGameProcess.NField.NFunction.NDirectUpgrade.Common.SetPopup_Result(prevLv, finalLv);
				}
			}
		}
	}
}
