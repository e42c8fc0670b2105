namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using NBase.NObject;
	using UnityEngine;

	/// <summary>
	/// 国リストの項目.
	/// </summary>
	public class SelectNation : IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		/// <summary>
		/// 離した: closes the list NationEdit opened and restores the current nation. Another nation
		/// opens the change popup in place of the group list (its Cancel shows the list again).
		/// </summary>
		public void OnUp()
		{
			NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;
			NGameObject.NControl.ServerJoin2 control = title.ServerJoin.Control;
			string nationCode = UIBase.NComponent.Static.Instance.Temp.Key as string;
			string nation = PlayerPrefs.GetString("Nation");

			control.NationList.RemoveAll();
			control.NationList.gameObject.SetActive(false);
			control.NationLabel.SetText(nation, false);
			control.NationEditButton.Enable();

			if (nationCode == nation) {
				return;
			}
			control.GroupList.gameObject.SetActive(false);
			title.ChangeNationPopup.Control.Enable(true);
			title.ChangeNationPopup.Control.NationCode = nationCode;
		}
	}
}
