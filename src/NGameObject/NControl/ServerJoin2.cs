/*
 * Holds the server join screen's parts: system group, version, nation and memo labels, and a
 * nation list. It also holds a login dialog, group and channel lists, a join popup, and the exit,
 * nation edit, auth login and back buttons. It registers no back-button target.
 */
using UIBase.NComponent;
using UnityEngine;
using NGameObject.NControl.NServerJoin2;

namespace NGameObject.NControl
{
    public class ServerJoin2 : IControl
    {
        public GameObject SystemGroup = null;
        public CUIText VersionLabel = null;
        public CUIText NationLabel = null;
        public CUIText MemoLabel = null;
        public CUIListNew NationList = null;
        public CUIButton ExitButton = null;

        public LoginDialog LoginDialog = null;
        public GroupList GroupList = null;
        public ChannelList ChannelList = null;
        public CUIButton NationEditButton = null;
        public JoinPopup JoinPopup = null;
		public CUIButton AuthLoginButton = null;
		public CUIButton BackButton = null;

        public override void SetBackButton() { }
    }
}
