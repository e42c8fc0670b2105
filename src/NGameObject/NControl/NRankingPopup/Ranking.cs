/*
 * A ranking popup controller that keeps the selected main tab and Murung tab and pushes each
 * selection into its CUITab widget. Open resets to the Total tab. SetTab and SetMurungTab store
 * the value first and then call Change with its integer value, so each enum's numbers must line up
 * with the tab indices of its widget.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NRankingPopup
{
    public class Ranking : MonoBehaviour
    {
        public enum ETab
        {
            Total = 0,
            Friend = 1,
            Guild = 2
        }

        public enum MurungETab
        {
            Beginner = 0,
            Expert = 1,
            Master = 2
        }

        /// <summary>
        /// The Murung tab starts at Beginner, the zero value, until SetMurungTab is called. Open
        /// does not reset it.
        /// </summary>
        private MurungETab murungETab;
        private ETab etab;

        public CUITab Tab;
        public CUITab MurungTab;
        public CUIListNew PCList;
        public CUIButton SearchMyRank;
        public CUIButton SearchJob;
        public CUIListNew JobSelectList;
        public CUIText JobSelectText;
        public CUIText GuildText;
        public CUIButton DisableFriendTab;
        public CUIButton DisableGuildTab;
        public GameObject SearchingProgress;
        public GameObject LevelScrollLabel;
        public GameObject MurungScrollLabel;

        /// <summary>
        /// Read-only. Change the tab through SetTab so the widget and the stored value stay in
        /// step.
        /// </summary>
        public ETab eTab
        {
            get { return etab; }
        }

        public void Open()
        {
            SetTab(ETab.Total);
        }

        public MurungETab GetMurungTab()
        {
            return murungETab;
        }

        public void SetMurungTab(MurungETab murungETab)
        {
            this.murungETab = murungETab;
            this.MurungTab.Change((int)this.murungETab);
        }

        public void SetTab(ETab eTab)
        {
            etab = eTab;
            Tab.Change((int)etab);
        }
    }
}
