/*
 * References for the party panel's solo state: the auto-join display and its cancel button, and
 * the enabled and disabled create and join buttons. WorldType starts as an empty string.
 */
namespace NGameObject.NControl.NMainInterface.NPartyPanel
{
    using System;
    using UIBase.NComponent;
    using UnityEngine;

    public class Single : MonoBehaviour
    {
        public GameObject AutoJoin;
        public CUIButton AutoJoinCancelButton;
        public GameObject ButtonSet;
        public CUIButton CreateButton;
        public GameObject DisableButtonSet;
        public CUIButton DisableCreateButton;
        public CUIButton DisableJoinButton;
        public CUIButton JoinButton;
        public string WorldType = string.Empty;
    }
}
