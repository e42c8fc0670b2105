/*
 * Character creation screen with a serialized list of per-race packages; SetContainer picks the
 * package whose Key matches a race index, activates only its container and exposes its attach
 * point and three dialogs through the properties.
 */
namespace NGameObject.NControl
{
	using System.Collections.Generic;

	using UIBase.NComponent;
	using UnityEngine;

	using Swift.Infra;


	/// <summary>
	/// 캐릭터 생성 페이지
	/// </summary>
	public class CharacterCreate2 : IControl
	{
		#region Field

		// 키
		public CUIButton ReturnButton;
		public CUIText RaceText;
		public CUIButton RacePrevButton;
		public CUIButton RaceNextButton;
		public CUITexture Texture;

		public CUIListNew JobSlotList;
		
		public List<Package> PackageList;
		#endregion

		#region Property

		/// <summary>
		/// Assigned only by SetContainer, so it stays null until that has run.
		/// </summary>
		public GameObject AttachPoint { get; private set; }

		public NCharacterCreate.CustomizeDialog CustomizeDialog { get; private set; }

		public NCharacterCreate.NickNameDialog NickNameDialog { get; private set; }

		public NCharacterCreate.JobDescriptionDialog JobDescriptionDialog { get; private set; }

		public NCharacterCreate.JobSlotItem SelectedJobItem { get; set; }

		/// <summary>
		/// SetContainer receives the race index as an argument and does not update this property.
		/// </summary>
		public int SelectedRaceIndex { get; set; }

		//! 입력값
		public string NickName { get; set; }

		public bool NickNameWarning { get; set; }

		//! UI 정보
		public bool PermitSelectJob { get; set; }

		#endregion

		#region Form
		/// <summary>
		/// Empty, so this screen pushes nothing onto StackBackButton.
		/// </summary>
		public override void SetBackButton()
		{
		}
		#endregion

		#region Method

		/// <summary>
		/// Every package is visited: the one whose Key equals raceIndex is activated and kept, all
		/// others are deactivated.
		/// </summary>
		public void SetContainer(int raceIndex)
		{
			Package package = null;

			foreach (var pack in PackageList)
				if (raceIndex == pack.Key)
				{
					// Fires if a second package has the same Key.
					Trace.Assert(null == package);
					pack.Container.SetActive(true);
					package = pack;
				}
				else
					pack.Container.SetActive(false);

			// Fires when no package matched; Trace.Fail then reports the race index and prefab
			// path.
			Trace.Assert(null != package);

			if (package == null)
			{
				Trace.Fail(string.Format("[CharacterCreate2 UI PackageList] RaceIndex({0}) Prefab : Resources/UI/CharacterCreate2", raceIndex));               
			}

			this.AttachPoint = package.AttachPoint;
			this.CustomizeDialog = package.CustomizeDialog;
			this.NickNameDialog = package.NickNameDialog;
			this.JobDescriptionDialog = package.JobDescriptionDialog;
		}

		#endregion

		/// <summary>
		/// Serializable so Unity can store each race's entry in PackageList; Key is the value
		/// compared with the race index.
		/// </summary>
		[System.Serializable]
		public class Package
		{
			public int Key;
			public GameObject Container;
			public GameObject AttachPoint;

			public NCharacterCreate.CustomizeDialog CustomizeDialog;
			public NCharacterCreate.NickNameDialog NickNameDialog;
			public NCharacterCreate.JobDescriptionDialog JobDescriptionDialog;
		}
	}
}
