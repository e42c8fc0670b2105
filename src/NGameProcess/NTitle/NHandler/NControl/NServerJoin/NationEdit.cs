/*
 * Nation edit button. It disables itself, clears the nation label and rebuilds the nation list:
 * the current nation first, then every other code of DicServerURL, each row handled by
 * SelectNation.
 */
namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using ClientLogic.NXml;
	using NBase.NObject;
	using NGameObject.NControl;
	using UIBase.NComponent;
	using UnityEngine;

	/// <summary>
	/// 国編集ボタン.
	/// </summary>
	public class NationEdit : IHandler
	{
		/// <summary>
		/// 押した.
		/// </summary>
		public void OnDown()
		{
		}

		/// <summary>
		/// 長押し.
		/// </summary>
		public void OnLongDown()
		{
		}

		/// <summary>
		/// ホバリング.
		/// </summary>
		public void OnHover()
		{
		}

		/// <summary>
		/// 離した.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NControl.ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			control.NationEditButton.Disable();
			control.NationLabel.SetText(string.Empty, false);
			control.NationList.gameObject.SetActive(true);
			control.NationList.RemoveAll();

			//--- 国のリストを作る.
			
			// 始めに現状の国を置く.
			string nation = PlayerPrefs.GetString("Nation");
			// The saved nation is listed first when present, even if it is not a DicServerURL key.
			if (string.IsNullOrEmpty(nation) == false) {
				NGameObject.NControl.NServerJoin2.NationListItem nationItem =
					control.NationList.Add(new UIBase.NComponent.NList.ListItem(), true)
					as NGameObject.NControl.NServerJoin2.NationListItem;
				
				// 表示.
				nationItem.NationText.SetText(nation, false);
				
				// クリックハンドラの登録.
				nationItem.Button.Handler = new SelectNation();
				// The nation code string, not the row, is the return key handed to SelectNation.
				nationItem.Button.SetReturnKey(nation);
			}
			
			// 国の一覧取得.
			foreach (string nationCode in Config.DicServerURL.Keys) {
				// 現状の国はもう追加済みなので飛ばす.
				if (nationCode == nation) {
					// Skipping the saved code keeps it from appearing twice.
					continue;
				}
				
				NGameObject.NControl.NServerJoin2.NationListItem nationItem =
					control.NationList.Add(new UIBase.NComponent.NList.ListItem(), true)
					as NGameObject.NControl.NServerJoin2.NationListItem;
				
				// 表示.
				nationItem.NationText.SetText(nationCode, false);
				
				// クリックハンドラの登録.
				nationItem.Button.Handler = new SelectNation();
				nationItem.Button.SetReturnKey(nationCode);
			}
		}
	}
}
