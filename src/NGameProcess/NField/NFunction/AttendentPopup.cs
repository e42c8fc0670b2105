/*
 * Sets up a daily attendance-reward popup. Initialize enables the field's popup control, gives its
 * confirm button a close handler and clears every day slot through InitDays. SetDay then fills one
 * slot, turning on at most one icon, so it relies on InitDays having hidden them first.
 */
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
			
			popup.Enable(true);
			// The handler is assigned before the button is activated, so the button is wired to
			// close the popup by the time it appears.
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
		
		public static void InitDays(NGameObject.NControl.NAttendent.AttendentDay[] days)
		{
			foreach(NGameObject.NControl.NAttendent.AttendentDay day in days)
			{
                day.Title.gameObject.SetActive(true);
                day.ItemName.gameObject.SetActive(true);
                day.ItemCount.gameObject.SetActive(true);
                // Icons start hidden because SetDay only switches icons on and never off.
                day.EffectPivot.gameObject.SetActive(false);
                day.ItemIcon.gameObject.SetActive(false);
                day.MethoIcon.gameObject.SetActive(false);
                day.CashIcon.gameObject.SetActive(false);
                day.GoldLeafIcon.gameObject.SetActive(false);
                day.HotDayHighlight.SetActive(false);
                day.TodayHighlight.SetActive(false);
                
                // The pass, attendance and gray markers stay off until SetDay sets them from its
                // flags.
                day.PassMark.SetActive(false);
                day.AttendentMark.SetActive(false);
                day.GrayCover.SetActive(false);
			}
		}
		
		/// <summary>
		/// Shows one day's reward in a slot cleared by InitDays: attach types 1 and 2 as crystal,
		/// 3 and 4 as money, 5 as gold leaf and 6 as the item of the key; other types show only the
		/// count. A received day is marked and grayed, and today's day is highlighted.
		/// </summary>
		public static void SetDay(NGameObject.NControl.NAttendent.AttendentDay day, int index, int attachType, int key, int value, bool hotDay, bool received, bool today)
		{
			ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
			day.Title.SetText(index);
			// "#,###" adds group separators, so 12345 shows as "12,345", while 0 shows as an empty
			// string because every digit in the format is optional.
			day.ItemCount.SetText(value.ToString("#,###"));
			if (1 == attachType || 2 == attachType)
			{
				day.CashIcon.gameObject.SetActive(true);
				day.ItemName.SetText(language.GetMessage("AttendentPopup_Crystal"));
			}
			else if (3 == attachType || 4 == attachType)
			{
				day.MethoIcon.gameObject.SetActive(true);
				day.ItemName.SetText(language.GetMessage("AttendentPopup_Metho"));
			}
			else if (5 == attachType)
			{
				day.GoldLeafIcon.gameObject.SetActive(true);
				day.ItemName.SetText(language.GetMessage("AttendentPopup_GoldLeaf"));
			}
			else if (6 == attachType)
			{
				Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight logicFly = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(key);
				// A missing key, or a pair of another type, leaves fly null, so the slot shows
				// only its title and count.
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight fly = (null == logicFly) ? null : logicFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				if (null != fly)
				{
					day.ItemIcon.gameObject.SetActive(true);
					day.ItemIcon.SetSpriteCustomSize(fly.IconName, 2);
					day.ItemName.SetText(language.GetMessage(fly.Language));
				}
			}
			day.HotDayHighlight.SetActive(hotDay);
			day.AttendentMark.SetActive(received);
			// A day received today keeps its mark and today highlight but no gray cover: with
			// received true and today true, GrayCover is off.
			day.GrayCover.SetActive(received && !today);
			day.TodayHighlight.SetActive(today);
		}
    }
	
}
