/*
 * Describes one list row with text fields, two button pairs and two sets of objects, and carries a
 * Guilder or Joiner record.
 */
namespace NGameObject.NControl.NGuildEditPopup
{
    using static Logic.NFeature.Guild;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using UnityEngine;

    public class ListEditItem : UIListItem 
	{
		public GameObject GuilderSet;
		public GameObject JoinerSet;
		public CUIText LevelText;
		public CUIText NameText;
		public CUIText JobText;
		public CUIText PointText;
		public CUIText TimeText;

		public CUIButton ChangeLeaderButton;
		public CUIButton KickButton;

		public CUIButton AcceptJoinButton;
		public CUIButton DeleteJoinButton;

		/// <summary>
		/// Public setters let outside code attach either record; this class never reads them
		/// itself.
		/// </summary>
		public Guilder Guilder { get; set; }
		public Joiner Joiner { get; set; }
    }
}
