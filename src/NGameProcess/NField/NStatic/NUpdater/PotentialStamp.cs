/*
 * Plays the potential stamp effect by moving the control through Start, Processing, Complete and
 * back to Ready, one step per call. Start locks the keyboard, plays a sound, starts the effect and
 * shows an input blocker and a transparent white frame. Processing fades the frame in over 0.5
 * seconds until the effect finishes, then hides the frame and the blocker. Complete unlocks the
 * keyboard and applies the stamp to the logic item.
 */
namespace NGameProcess.NField.NStatic.NUpdater
{
	using UnityEngine;
	using NBase.NObject;
	using NBase.NObject.NFlyweight;
	using NBase.NProcess.NUpdater;
	using NGameObject.NObject;
	using NGameObject.NControl;
	using NGameProcess.NField.NFunction;
	using Keyboard = NBase.NProcess.NUpdater.Keyboard;

	internal static class PotentialStamp
	{
		public static void Update()
		{
			NGameObject.NObject.Field field                            = NGameObject.NObject.Static.Instance.Field;

			// Without a stamp or its control, return and leave the state as it is.
			if (null == field.PotentialStamp || null == field.PotentialStamp.Control)
			{
				return;
			}
			NGameObject.NControl.PotentialStamp potentialStamp         = field.PotentialStamp.Control;

			if (NGameObject.NControl.PotentialStamp.State.Ready == potentialStamp.state)
			{		
				return;
			}

			if (potentialStamp.state == NGameObject.NControl.PotentialStamp.State.Start)
			{
				Keyboard.Lock();

				Asset sound = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Potential/EnchantSuccess", true);
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(sound);

				potentialStamp.Effect.gameObject.SetActive(true);
				potentialStamp.Effect.Initialize();

				potentialStamp.InputBlockForward.SetActive(true);

				// Only the local z changes, set to -1; x and y keep their values.
				Vector3 pos = potentialStamp.InputBlockForward.transform.localPosition;
				pos.z = -1f;
				potentialStamp.InputBlockForward.transform.localPosition = pos;

				potentialStamp.FrameWhite.gameObject.SetActive(true);
				potentialStamp.FrameWhite.SetAlpha(0f);

				potentialStamp.fadeAccumTime = 0.0f;
				potentialStamp.fadeState = NGameObject.NControl.PotentialStamp.FadeState.OUT;

				potentialStamp.state = NGameObject.NControl.PotentialStamp.State.Processing;
			}

			else if (potentialStamp.state == NGameObject.NControl.PotentialStamp.State.Processing)
			{
				// At 0.25 seconds alpha is 0.5, and since Lerp clamps, the frame stays at 1 until
				// the effect finishes.
				float alpha = UnityEngine.Mathf.Lerp(0f, 1f, potentialStamp.fadeAccumTime / 0.5f);
				potentialStamp.FrameWhite.SetAlpha(alpha);

				potentialStamp.fadeAccumTime += Time.deltaTime;

				if (false == potentialStamp.Effect.IsFinished)
				{
					return;
				}

				// The frame is made transparent but left active, and Complete runs on the next
				// call.
				potentialStamp.FrameWhite.SetAlpha(0f);

				potentialStamp.InputBlockForward.SetActive(false);

				potentialStamp.state = NGameObject.NControl.PotentialStamp.State.Complete;
			}

			else if (potentialStamp.state == NGameObject.NControl.PotentialStamp.State.Complete)
			{
				Keyboard.Unlock();

				// The stamp result is applied only here, after the effect has ended and the
				// keyboard has been unlocked.
				NGameProcess.NField.NFunction.PotentialStamp.Success(field.PotentialStamp.LogicItem);

				potentialStamp.state = NGameObject.NControl.PotentialStamp.State.Ready;
			}
		}
	}
}
