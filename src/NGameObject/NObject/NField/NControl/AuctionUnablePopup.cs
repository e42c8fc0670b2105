using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AuctionUnablePopup : AObjectControl
	{
		public NGameObject.NControl.AuctionUnablePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionUnablePopup;
			}
		}

		/// <summary>
		/// Manages one popup that shows the auction's unavailable time window. Open loads it only
		/// when none is stored on the field. LoadComplete enables it, formats the start and end
		/// times from the dynamic auction table with the AM and PM texts from the language table,
		/// and attaches the Confirm handler. Close unloads it and clears the field reference.
		/// </summary>
		public static void Open()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionUnablePopup != null)
			{
				return;
			}

			field.AuctionUnablePopup = Loader<AuctionUnablePopup>.Load(LoadComplete);
		}

		private static void LoadComplete(AuctionUnablePopup objectControl)
		{
			Field field = Static.Instance.Field;
			Trace.Assert(objectControl == field.AuctionUnablePopup);
			NGameObject.NControl.AuctionUnablePopup control = field.AuctionUnablePopup.Control;
			control.Enable(true);
			string am = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AuctionUnablePopup_AM");
			string pm = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AuctionUnablePopup_PM");
			int startHour = Logic.NTable.NDynamic.Static.Instance.AuctionContainer.Auction.UnableStartHour;
			int startMinute = Logic.NTable.NDynamic.Static.Instance.AuctionContainer.Auction.UnableStartMin;
			int endHour = Logic.NTable.NDynamic.Static.Instance.AuctionContainer.Auction.UnableEndHour;
			int endMinute = Logic.NTable.NDynamic.Static.Instance.AuctionContainer.Auction.UnableEndMin;
			string startMeridiem = am;
			// Hours of 12 or more get the PM text, but the hour itself is printed unchanged. For
			// example, start 9:00 and end 13:30 give "am 09 : 00 ~ pm 13 : 30", where am and pm
			// stand for the two language messages.
			if (12 <= startHour)
			{
				startMeridiem = pm;
			}
			string endMeridiem;
			endMeridiem = am;
			if (12 <= endHour)
			{
				endMeridiem = pm;
			}
			// The 0# format pads each hour and minute to two digits, so 5 prints as 05.
			string text = string.Format("{0} {1:0#} : {2:0#} ~ {3} {4:0#} : {5:0#}", startMeridiem, startHour, startMinute, endMeridiem, endHour, endMinute);
			control.TextTime.SetText(text, false);
			control.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NAuctionUnablePopup.Confirm();
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionUnablePopup == null)
			{
				return;
			}

			Loader<AuctionUnablePopup>.Unload(field.AuctionUnablePopup);
			field.AuctionUnablePopup = null;
		}
	}
}
