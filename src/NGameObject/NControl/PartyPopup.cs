/*
 * Party popup with a join layout and a manage layout, plus buttons for info, invite, auto invite
 * and auto join, find and close. The back button acts as the close button, and opening is handed
 * to the party function code with the chosen type.
 */
using NBase.NObject;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class PartyPopup : IControl
    {
        public enum PType
        {
            Join,
            Supervise,            
        }
        public GameObject PartyJoin;
        public GameObject PartySupervise;       

        public CUIButton InfoButton;

        public CUIButton InviteButton;

        public CUIButton AutoInviteButton;
        public CUIButton AutoInviteOffButton;
        public GameObject AutoInviteDisable;
        public GameObject AutoInviteOnText;
        public GameObject AutoInviteOffText;

        public CUIButton FindButton;

        public CUIButton AutoJoinButton;
        public CUIButton AutoJoinOffButton;

        public CUIButton CloseButton;

        public PType PopupType;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        /// <summary>
        /// Does not touch this object's fields; Party.PartyPopupOpen receives the type and does the
        /// work.
        /// </summary>
        public void Open(PType type)
        {            
            NGameProcess.NField.NFunction.Party.PartyPopupOpen(type); 
        }
    }
}
