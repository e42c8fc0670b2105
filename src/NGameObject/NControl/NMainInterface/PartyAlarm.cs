/*
 * References for the party alarm panel: the empty, active and list sets, the toggle and leave
 * buttons, a title text and a list.
 */
namespace NGameObject.NControl.NMainInterface
{
    using NGameObject.NControl.NMainInterface.NPartyAlarm;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using UnityEngine;

    public class PartyAlarm : MonoBehaviour
    {
        public GameObject EmptySet;
        public GameObject ActiveSet;
        public GameObject ListSet;
        public CUIButton ToggleButton;
        public CUIButton BtnLeave;
        public CUIText TitleText;
        public CUIListNew List;

        public void Clear()
        {
        }

        public void Initialize()
        {
        }

        public void Refresh()
        {
        }
    }
}
