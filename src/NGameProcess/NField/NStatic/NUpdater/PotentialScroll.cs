namespace NGameProcess.NField.NStatic.NUpdater
{
	using UnityEngine;
	using Keyboard = NBase.NProcess.NUpdater.Keyboard;
	using Control = NGameObject.NControl.PotentialScroll;

	/// <summary>
	/// Per-frame driver for the scroll effect: Start, Processing while the effect plays under a
	/// whitening frame, Result while the success or fail effect plays, Complete, back to Ready.
	/// </summary>
	internal static class PotentialScroll
	{
		public static void Update()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.PotentialScroll || null == field.PotentialScroll.Control)
			{
				return;
			}
			Control potentialScroll = field.PotentialScroll.Control;

			if (Control.State.Start == potentialScroll.state)
			{
				Keyboard.Lock();

				NBase.NObject.NFlyweight.Asset sound = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Potential/EnchantSuccess", true);
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(sound);

				potentialScroll.Effect.gameObject.SetActive(true);
				potentialScroll.Effect.Initialize();
				potentialScroll.InputBlockForward.SetActive(true);
				potentialScroll.FrameWhite.gameObject.SetActive(true);
				potentialScroll.FrameWhite.SetAlpha(0f);

				potentialScroll.fadeAccumTime = 0.0f;
				potentialScroll.fadeState = Control.FadeState.OUT;
				potentialScroll.state = Control.State.Processing;
			}
			else if (Control.State.Processing == potentialScroll.state)
			{
				// The frame whitens over 0.5 seconds and holds until the effect ends.
				potentialScroll.FrameWhite.SetAlpha(Mathf.Lerp(0f, 1f, potentialScroll.fadeAccumTime / 0.5f));
				potentialScroll.fadeAccumTime += Time.deltaTime;
				if (false == potentialScroll.Effect.IsFinished)
				{
					return;
				}
				potentialScroll.FrameWhite.SetAlpha(0f);

				potentialScroll.FocusResultEffect = (Control.Result.Success == potentialScroll.result) ? potentialScroll.ResultSuccessEffect : potentialScroll.ResultFailEffect;
				potentialScroll.FocusResultEffect.gameObject.SetActive(true);
				potentialScroll.FocusResultEffect.Initialize();
				potentialScroll.state = Control.State.Result;
			}
			else if (Control.State.Result == potentialScroll.state)
			{
				if (false == potentialScroll.FocusResultEffect.IsFinished)
				{
					return;
				}
				potentialScroll.InputBlockForward.SetActive(false);
				potentialScroll.state = Control.State.Complete;
			}
			else if (Control.State.Complete == potentialScroll.state)
			{
				// Input comes back one frame after the effects, then a success is applied.
				Keyboard.Unlock();
				if (Control.Result.Success == potentialScroll.result)
				{
					NGameProcess.NField.NFunction.PotentialScroll.Success(potentialScroll.Item);
				}
				potentialScroll.result = Control.Result.None;
				potentialScroll.state = Control.State.Ready;
			}
		}
	}
}
