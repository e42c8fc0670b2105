/*
 * Placeholder event strategy with identifier 2: every lifecycle method does nothing, CheckReward
 * always reports no reward and HideMenu never hides its menu.
 */
namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent
{
	public class DailyEvent : IStrategy
	{
		public DailyEvent()
		{
		}

		public int EType
		{
			get
			{
				return 2;
			}
		}

		public string TitleLanguageCode
		{
			get
			{
				return "이벤트 업적";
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
		}

		public void Hide()
		{
		}

		public bool CheckReward()
		{
			return false;
		}

		public bool HideMenu()
		{
			return false;
		}
	}
}
