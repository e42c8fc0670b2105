/*
 * Guild menu that switches between a member list and a joiner list. It keeps the tab widget, the
 * visible list and SelectedTab in step.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NUserList.NGuildGroup
{
    public class GuilderMenu : MonoBehaviour
    {
        public CUIButton DestroyButton;

        public CUIText NameText;

        public CUITab ListTab;

        public CUIText Count;

        public CUIListNew GuilderList;

        public CUIListNew JoinerList;

        public EListTab SelectedTab { get; private set; }

        public enum EListTab
        {
            Guilder,
            Joiner,
        }
        
        /// <summary>
        /// Both lists are hidden first, so only the list for tab ends up active. A value outside
        /// the enum leaves both hidden. The enum value is also the index passed to ListTab.Change.
        /// </summary>
        public void ChangeTab(EListTab tab)
        {
            SelectedTab = tab;
            ListTab.Change((int)tab);
            GuilderList.gameObject.SetActive(false);
            JoinerList.gameObject.SetActive(false);
            switch (tab)
            {
                case EListTab.Guilder:
                    GuilderList.gameObject.SetActive(true);
                    break;
                case EListTab.Joiner:
                    JoinerList.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
