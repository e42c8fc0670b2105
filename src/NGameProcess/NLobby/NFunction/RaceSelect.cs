namespace NGameProcess.NLobby.NFunction
{
	using System.Collections.Generic;
	using ClientLogic.Table.NFlyweight.NLanguage;
	using NControl = NGameProcess.NLobby.NHandler.NControl;
	using Race = Logic.NTable.NFlyweight.NCharacter.Race;

	/// <summary>
	/// Race select screen: one list entry per active race in sort order; the chosen race is kept
	/// on the lobby's RaceSelect object for character creation.
	/// </summary>
	public static class RaceSelect
	{
		private static NGameObject.NObject.NLobby.NControl.RaceSelect Object
		{
			get { return NGameObject.NObject.Static.Instance.Lobby.RaceSelect; }
		}

		/// <summary>
		/// Binds the buttons, fills the race list and starts hidden.
		/// </summary>
		public static void Initialize()
		{
			NGameObject.NControl.RaceSelect control = Object.Control;

			control.ReturnButton.Handler = new NControl.NRaceSelect.Return();
			control.CreateButton.Handler = new NControl.NRaceSelect.Create();

			var raceList = new List<Race.Flyweight>();
			foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Race.Static.Instance.Container) {
				var race = flyweight as Race.Flyweight;
				if (race.Active.Value) {
					raceList.Add(race);
				}
			}
			raceList.Sort((lhs, rhs) => lhs.SortOrder.Value.CompareTo(rhs.SortOrder.Value));

			control.RaceList.RemoveAll();
			foreach (Race.Flyweight race in raceList) {
				var item = control.RaceList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NRaceSelect.ListItem;
				item.Flyweight = race;
				item.Name.SetText(Language.Static.Instance.GetMessage(race.RaceName.Value), false);
				item.NameEng.SetText(race.RaceNameEng.Value, false);
				item.NewMark.SetActive(race.RaceSelectNewMark.Value);
				item.Button.Handler = new NControl.NRaceSelect.SelectRace(race);
			}
			control.RaceList.Sort();

			Close();
		}

		/// <summary>
		/// Shows the screen on the race chosen last, or on the first race of the list.
		/// </summary>
		public static void Open()
		{
			NGameObject.NControl.RaceSelect control = Object.Control;
			control.Enable(true);

			if (null != Object.Flyweight) {
				ChangeRace(Object.Flyweight.Index.Value);
			}
			else if (0 < control.RaceList.Count) {
				var item = control.RaceList.Search(0).Item as NGameObject.NControl.NRaceSelect.ListItem;
				ChangeRace(item.Flyweight.Index.Value);
			}
		}

		public static void Close()
		{
			NGameObject.NControl.RaceSelect control = Object.Control;
			releaseTexture(control);
			control.Disable();
		}

		/// <summary>
		/// Makes the race of the index the chosen one: its texts, its image and its list button.
		/// </summary>
		public static void ChangeRace(int raceIndex)
		{
			Race.Flyweight race = Race.Static.Instance.Container.SearchIndex(raceIndex);
			if (null == race) {
				return;
			}
			Object.Flyweight = race;

			NGameObject.NControl.RaceSelect control = Object.Control;
			control.Name.SetText(Language.Static.Instance.GetMessage(race.RaceName.Value), false);
			control.NameEng.SetText(race.RaceNameEng.Value, false);
			control.Description.SetText(Language.Static.Instance.GetMessage(race.RaceSelectDesc.Value), false);

			foreach (UIBase.NComponent.NList.ListItem listItem in control.RaceList.ListItem) {
				var item = listItem.Item as NGameObject.NControl.NRaceSelect.ListItem;
				item.Button.SetState(item.Flyweight == race, true);
			}

			releaseTexture(control);
			var clientRace = ClientLogic.Table.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(race.Code.Value);
			if (null != clientRace && null != clientRace.RaceSelectTexture.Flyweight) {
				control.Texture.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(clientRace.RaceSelectTexture.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200u);
			}
		}

		private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
		{
			Object.Control.Texture.SetTexture(resource.Value, false);
		}

		private static void releaseTexture(NGameObject.NControl.RaceSelect control)
		{
			if (null != control.Texture.Resource) {
				NBase.NProcess.NPerform.Resource.Unload(control.Texture.Resource);
				control.Texture.Resource = null;
			}
		}
	}
}
