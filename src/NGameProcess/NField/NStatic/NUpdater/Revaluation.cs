/*
 * Steps the re-roll effect forward once per call, with the valuation object carrying the state,
 * the fade time and the effect references from one frame to the next. The keyboard lock taken in
 * Start is released only in Complete, so every roll must reach Complete to give input back. Start
 * also raises the input blocker and chooses which effect plays. Processing waits for that effect,
 * and Complete hands a choosable result to the field's choose popup.
 */
namespace NGameProcess.NField.NStatic.NUpdater
{
	using UnityEngine;
	using Keyboard = NBase.NProcess.NUpdater.Keyboard;
	using Valuation = NGameObject.NControl.NTransactionSet.PotentialRevaluation;

	/// <summary>
	/// Per-frame driver for the cube re-roll effect: Start, Processing while the effect plays under
	/// a whitening frame, Complete, back to Ready. A choosable result then opens the choice
	/// between the old and the new options.
	/// </summary>
	internal static class Revaluation
	{
		public static void Update()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Without a revaluation window or its control, there is nothing to drive this frame.
			if (null == field.PotentialRevaluation || null == field.PotentialRevaluation.Control)
			{
				return;
			}
			Valuation valuation = field.PotentialRevaluation.Control.Valuation;

			if (Valuation.State.Start == valuation.state)
			{
				Keyboard.Lock();

				NBase.NObject.NFlyweight.Asset sound = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Potential/EnchantSuccess", true);
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(sound);

				// A roll that raises the grade plays the upgrade effect.
				bool upgrade = null != valuation.newGradeFlyweight && valuation.newGradeFlyweight.Index > valuation.ValuedItem.Equip.GetPotentialGrade();
				// The upgrade effect is chosen when the new grade's index is above the equip's
				// current potential grade; otherwise the plain retry effect plays.
				UIBase.NComponent.CUISpriteAnim effect = upgrade ? valuation.EffectRetryUpgrade : valuation.EffectRetry;
				effect.gameObject.SetActive(true);
				effect.Initialize();

				valuation.InputBlockForward.SetActive(true);
				valuation.FrameWhite.gameObject.SetActive(true);
				valuation.FrameWhite.SetAlpha(0f);
				valuation.fadeAccumTime = 0.0f;
				valuation.fadeState = Valuation.FadeState.OUT;
				valuation.state = Valuation.State.Processing;
			}
			else if (Valuation.State.Processing == valuation.state)
			{
				// Lerp clamps its factor, so alpha rises from 0 to 1 over the first half second
				// and then holds there; at 0.25 s accumulated it is 0.5. Time is added after the
				// alpha is set, so the first Processing frame still shows 0.
				valuation.FrameWhite.SetAlpha(Mathf.Lerp(0f, 1f, valuation.fadeAccumTime / 0.5f));
				valuation.fadeAccumTime += Time.deltaTime;
				// The effect waited on is the one Start turned on, found by whether the upgrade
				// effect's object is active.
				UIBase.NComponent.CUISpriteAnim effect = valuation.EffectRetryUpgrade.gameObject.activeSelf ? valuation.EffectRetryUpgrade : valuation.EffectRetry;
				if (false == effect.IsFinished)
				{
					return;
				}
				valuation.FrameWhite.SetAlpha(0f);
				valuation.InputBlockForward.SetActive(false);
				valuation.state = Valuation.State.Complete;
			}
			else if (Valuation.State.Complete == valuation.state)
			{
				// Releases the lock taken in Start, before any popup is loaded.
				Keyboard.Unlock();
				valuation.state = Valuation.State.Ready;
				// The null check keeps a second choose popup from loading over one that is already
				// open.
				if (valuation.Choosable && null == field.PotentialRevaluationChoosePopup)
				{
					field.PotentialRevaluationChoosePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.Load(field.LoadCompleteRevaluationChoosePopup);
					field.PotentialRevaluationChoosePopup.valuedItem = valuation.ValuedItem;
					field.PotentialRevaluationChoosePopup.newGradeFlyweight = valuation.newGradeFlyweight;
				}
			}
		}
	}
}
