namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy
{
	/// <summary>
	/// One menu of the combined duty popup: its type number and title, the build and release of
	/// its view, showing and hiding it, its reward mark and whether its menu entry is hidden.
	/// </summary>
	public interface IStrategy
	{
		int EType { get; }

		string TitleLanguageCode { get; }

		void Initialize();

		void Release();

		void Show();

		void Hide();

		bool CheckReward();

		bool HideMenu();
	}
}
