using UnityEngine;

using NGameObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NFunction
{
    public static class AttendentPopup
    {
        private static void Initialize()
        {
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.AttendentPopup popup = fieldObject.AttendentPopup.Control;
			
			// The popup is enabled before its button and days are set up, so they are configured
			// on a visible popup.
			popup.Enable(true);
			// Confirm is wired to close the popup. The handler is replaced on every call, not
			// added, so repeated setup never stacks handlers.
			popup.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NAttendent.CloseAttendentPopup();
			popup.BtnConfirm.gameObject.SetActive(true);
			
			InitDays(popup.Days);
        }

        public static void Open()
        {
        }

        public static void Close()
        {
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.AttendentPopup objectControl)
        {
        }

        private static void BuildPopup(int attendentCount)
        {
        }
		
		/// <summary>
		/// Puts every day slot in a neutral state: title, item name and count stay visible, and all
		/// icons, highlights, marks and the gray cover are hidden, so state left from an earlier
		/// showing never carries over. A null array throws, and an empty one changes nothing.
		/// </summary>
		public static void InitDays(NGameObject.NControl.NAttendent.AttendentDay[] days)
		{
			foreach(NGameObject.NControl.NAttendent.AttendentDay day in days)
			{
                day.Title.gameObject.SetActive(true);
                day.ItemName.gameObject.SetActive(true);
                day.ItemCount.gameObject.SetActive(true);
                day.EffectPivot.gameObject.SetActive(false);
                day.ItemIcon.gameObject.SetActive(false);
                day.MethoIcon.gameObject.SetActive(false);
                day.CashIcon.gameObject.SetActive(false);
                // Each reward type has its own icon, and all of them start hidden.
                day.GoldLeafIcon.gameObject.SetActive(false);
                day.HotDayHighlight.SetActive(false);
                day.TodayHighlight.SetActive(false);
                
                day.PassMark.SetActive(false);
                day.AttendentMark.SetActive(false);
                day.GrayCover.SetActive(false);
			}
		}
    }
	
}
