namespace NGameProcess.NField.NFunction.NItemPopup.NUpdate
{
	using UnityEngine;
	using Control = NGameObject.NControl.ItemPopupPotentialReValuationPopup;
	using UpdatePotentialReValuation = NGameObject.NControl.NItemPopup.NPopup.UpdateSet.PotentialReValuation;

	/// <summary>
	/// Plays a cube re-roll on the re-roll dialog of the item popup, as NStatic.NUpdater.Revaluation
	/// does on the bag's dialog: Start, Processing while the effect plays under a whitening frame,
	/// Complete, which draws the item popup again and opens the choice between the old and the new
	/// options when the roll lets the player choose, or the result otherwise.
	/// </summary>
	public class PotentialReValuation : NBase.ALogicObjectComponent2<UpdatePotentialReValuation>
	{
		public override void Start()
		{
			Control control = this.LogicObject.ReValuationPopup;
			control.ValuedItem = this.LogicObject.ValuedItem;
			control.newGradeFlyweight = this.LogicObject.NewGradeFlyweight;
			control.Choosable = this.LogicObject.Choosable;
			control.state = Control.State.Start;
		}

		public override void Update()
		{
			if (null == this.LogicObject)
				return;

			Control control = this.LogicObject.ReValuationPopup;
			if (Control.State.Start == control.state)
			{
				NBase.NProcess.NUpdater.Keyboard.Lock();
				NBase.NObject.NFlyweight.Asset sound = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Potential/EnchantSuccess", true);
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(sound);

				// A roll that raises the grade plays the upgrade effect.
				bool upgrade = null != control.newGradeFlyweight && control.newGradeFlyweight.Index > control.ValuedItem.Equip.GetPotentialGrade();
				control.EffectNormal.gameObject.SetActive(false);
				control.CurrentEffect = upgrade ? control.EffectRetryUpgrade : control.EffectRetry;
				control.CurrentEffect.gameObject.SetActive(true);
				control.CurrentEffect.Initialize();

				control.InputBlockForward.SetActive(true);
				control.FrameWhite.gameObject.SetActive(true);
				control.FrameWhite.SetAlpha(0f);
				control.fadeAccumTime = 0.0f;
				control.fadeState = Control.FadeState.OUT;
				control.state = Control.State.Processing;
			}
			else if (Control.State.Processing == control.state)
			{
				control.FrameWhite.SetAlpha(Mathf.Lerp(0f, 1f, control.fadeAccumTime / 0.5f));
				control.fadeAccumTime += Time.deltaTime;
				if (false == control.CurrentEffect.IsFinished)
					return;

				control.FrameWhite.SetAlpha(0f);
				control.state = Control.State.Complete;
			}
			else if (Control.State.Complete == control.state)
			{
				NBase.NProcess.NUpdater.Keyboard.Unlock();
				NItemPopup.ItemPopup.Refresh(NGameObject.NObject.Static.Instance.Field.ItemPopup);

				// The choose and complete dialogs put the control back in Ready when they load.
				NGameObject.NControl.NItemPopup.NData.Info info = this.LogicObject.Info;
				if (control.Choosable)
				{
					info.SetContentsData(new NGameObject.NControl.NItemPopup.NData.ContentsData.PotentialReValuationChooseData(control.ValuedItem, control.newGradeFlyweight));
					NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialReValuationChoosePopup, info);
				}
				else
				{
					info.SetContentsData(new NGameObject.NControl.NItemPopup.NData.ContentsData.PotentialReValuationCompleteData(control.ValuedItem));
					NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialReValuationCompletePopup, info);
				}
				this.Destroy(this.gameObject);
			}
		}
	}
}
