/*
 * References for the party panel: a new mark, the panel object, its toggle button, and the Party
 * and Single views, named with their full namespace.
 */
namespace NGameObject.NControl.NMainInterface
{
    using NGameObject.NControl.NMainInterface.NPartyPanel;
    using System;
    using UIBase.NComponent;
    using UnityEngine;

    public class PartyPanel : MonoBehaviour
    {
        public GameObject NewMark;
        public GameObject Panel;
        public NGameObject.NControl.NMainInterface.NPartyPanel.Party Party;
        public NGameObject.NControl.NMainInterface.NPartyPanel.Single Single;
        public CUIButton ToggleButton;
    }
}
