/*
 * Opens the stamina popup when the button is released and fills it in once loading finishes. OnUp
 * loads the popup only if Field holds none and stores the loader's result in Field.StaminaPopup.
 * The LoadComplete callback then works through that same reference: it disables the control,
 * attaches a close handler, sets the remaining-time slider from the stamina query and refreshes.
 * The second LoadComplete overload does the same work from a raw loaded object, first passing it
 * to Field.LoadCompleteUI and finally applying the common font.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;

using Common;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceStatusSet
{
	public class StaminaInfo : IHandler
	{
		public StaminaInfo()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// A non-null popup means one is already loaded or loading, so a second press does
			// nothing.
			if (field.StaminaPopup != null)
			{
				return;
			}

			field.StaminaPopup = Loader<StaminaPopup>.Load(new Loader<StaminaPopup>.LoadSuccess(LoadComplete));
		}

		public void LoadComplete(StaminaPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			Swift.Infra.Trace.Assert(objectControl == field.StaminaPopup);

			field.StaminaPopup.Control.Enable(false);
			field.StaminaPopup.Control.BtnClose.Handler = new NHandler.NControl.NStaminaPopup.Close();

			int charge_interval_sec = 0;
			int charge_remain_sec = 0;
			int max_stpoint = 0;

			// GetStamina also fills, through its out parameters, the charge interval and remaining
			// seconds that the slider uses below.
			int current_stamina = Logic.NPerform.NLogic.NProcess.Stamina.GetStamina(out charge_interval_sec, out charge_remain_sec, out max_stpoint);

			// The slider is the remaining seconds over the charge interval; for example, 30
			// remaining against an interval of 100 gives 0.3.
			float slide_value = (float)charge_remain_sec / (float)charge_interval_sec;

			field.StaminaPopup.Control.RemainTimeSlide.SetValue(slide_value);

			field.StaminaPopup.Control.Reflash();
		}

		public void LoadComplete(Object obj, NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);

			field.StaminaPopup.Control.Enable(false);
			field.StaminaPopup.Control.BtnClose.Handler = new NHandler.NControl.NStaminaPopup.Close();

			int charge_interval_sec = 0;
			int charge_remain_sec = 0;
			int max_stpoint = 0;

			int current_stamina = Logic.NPerform.NLogic.NProcess.Stamina.GetStamina(out charge_interval_sec, out charge_remain_sec, out max_stpoint);

			// With an interval of 0 the float division does not throw; it yields infinity or NaN,
			// and that value reaches SetValue.
			float slide_value = (float)charge_remain_sec / (float)charge_interval_sec;

			field.StaminaPopup.Control.RemainTimeSlide.SetValue(slide_value);

			field.StaminaPopup.Control.Reflash();
			Common.SetFont(field.StaminaPopup.Control);
		}
	}
}
