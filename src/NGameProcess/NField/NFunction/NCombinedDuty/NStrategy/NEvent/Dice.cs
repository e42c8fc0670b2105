/*
 * Event strategy for the lucky dice popup; Show and HideMenu both depend on whether the dice table
 * has an event active at the current server-local time.
 */
namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent
{
	public class Dice : IStrategy
	{
		public Dice()
		{
		}

		public int EType
		{
			get
			{
				return 6;
			}
		}

		public string TitleLanguageCode
		{
			get
			{
				return "행운의 주사위";
			}
		}

		public void Initialize()
		{
		}

		public void Release()
		{
		}

		public void Show()
		{
			System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			Logic.NTable.NFlyweight.NEvent.Dice.Flyweight active = Logic.NTable.NFlyweight.NEvent.Dice.Static.Instance.GetActive(currentTime);
			// With no active event Show returns without opening anything.
			if (active == null)
			{
				return;
			}
			NGameProcess.NStatic.NFunction.EventDicePopup.Open();
		}

		public void Hide()
		{
			NGameProcess.NStatic.NFunction.EventDicePopup.Close();
		}

		public bool CheckReward()
		{
			// A reward is flagged whenever the popup reports a usable event, independently of the
			// active-event check used by Show and HideMenu.
			if (NGameProcess.NStatic.NFunction.EventDicePopup.GetUsableEvent() != null)
			{
				return true;
			}
			return false;
		}

		public bool HideMenu()
		{
			System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			Logic.NTable.NFlyweight.NEvent.Dice.Flyweight active = Logic.NTable.NFlyweight.NEvent.Dice.Static.Instance.GetActive(currentTime);
			// Hides the menu exactly when Show would not open the popup.
			if (active == null)
			{
				return true;
			}
			return false;
		}
	}
}
