/*
 * Guild search panel that keeps the chosen sort for both the older tab row and the reform tab row,
 * along with the result list. Each ChangeSort overload ignores a repeated value. Otherwise it
 * switches its tab by the enum's ordinal, or, for None, calls SetState(false, true) on every tab
 * button. Clear resets only the older sort and empties the list.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildMenu
{
    public class SearchGroup : MonoBehaviour
    {
        public enum ESortType
        {
            Recommend, // SortTab에서 순서 중요하니 변경 금지!!
            Ranking,
            None,
        }

        /// <summary>
        /// Its ordinal is passed to Reform_SortTab.Change, so New selects tab 0 and Recommend tab
        /// 1.
        /// </summary>
        public enum EReformSortType
        {
            New,
            Recommend,
            None,
        }

        static public readonly Vector3 POSITION_CLOSE_BTN = new Vector3(489, 292);

        public CUIButton CreateButton;
        public CUIButton ReturnButton;
        public CUIButton SearchButton;

        public CUITab SortTab;
        public CUIListNew SearchList;
        public GameObject EmptySet;

        /// <summary>
        /// Starts as None, so a first ChangeSort(ESortType.None) does nothing and the tab buttons
        /// keep the state they had in the scene.
        /// </summary>
        private ESortType sortType = ESortType.None;

        public ESortType SortType { get { return sortType; } }

        public void ChangeSort(ESortType sortType)
        {
            if (this.sortType == sortType)
                return;
            this.sortType = sortType;

            // Example: ChangeSort(ESortType.Ranking) calls SortTab.Change(1).
            if (sortType != ESortType.None)
                SortTab.Change((int)sortType);
            else
            {
                foreach (var tab in SortTab.arrObj)
                {
                    CUIButton button = tab.GetComponent<CUIButton>();
                    // Tab objects without a CUIButton are skipped.
                    if (null == button)
                        continue;

                    button.SetState(false, true);
                }
            }
        }


        public GameObject ReformTab;
        public GameObject BeforeTab;
        
        public CUITab Reform_SortTab;
        /// <summary>
        /// Starts as None, and Clear never resets it, so it keeps the last reform sort across
        /// clears.
        /// </summary>
        private EReformSortType reformsortType = EReformSortType.None;

        public EReformSortType ReformsortType { get { return reformsortType; } }

        public void ChangeSort(EReformSortType sortType)
        {
            if (this.reformsortType == sortType)
                return;
            reformsortType = sortType;

            if (sortType != EReformSortType.None)
                Reform_SortTab.Change((int)sortType);
            else
            {
                foreach (var tab in Reform_SortTab.arrObj)
                {
                    CUIButton button = tab.GetComponent<CUIButton>();
                    if (null == button)
                        continue;

                    button.SetState(false, true);
                }
            }
        }

        /// <summary>
        /// Sets sortType back to None without touching the tab buttons, so the next ChangeSort with
        /// Recommend or Ranking always reaches SortTab.Change.
        /// </summary>
        public void Clear()
        {
            sortType = ESortType.None;
            SearchList.RemoveAll();
        }
    }
}
