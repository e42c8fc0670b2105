/*
 * A quest menu list row that shows one of its twelve child sections, chosen by SetType. SetType
 * then sizes the row's BoxCollider to that section and exposes the same width and height through
 * Size. SetType hides every section, turns on the chosen one and measures its UIWidget. The
 * RemainTimeSet row also runs a countdown on every LateUpdate while RemainTimeRun is true. The
 * countdown formats EndTime minus the server time through a localized message and clears
 * RemainTimeRun by itself once the time is used up.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NQuestMenu
{
    public class QuestInfoItem : UIListItem
    {
        /// <summary>
        /// Each GameObject here is the root of one section. SetType calls SetActive on all twelve
        /// without checking, so every one must be assigned in the prefab.
        /// </summary>
        public GameObject PassiveLabelSet;
        public GameObject RewardLabelSet;
        public GameObject DotLineSet;
        public GameObject NewLineSet;
        public GameObject ItemValueSet;
        public GameObject MoneyValueSet;
        public GameObject ExpValueSet;
        public GameObject QuestValueSet;
        public GameObject PassiveSet;
        public GameObject LocationSet;
        public GameObject SummaryLabelSet;
        public GameObject RemainTimeSet;

        /// <summary>
        /// These value widgets are filled in by callers after they pick the matching row type.
        /// SetType only toggles visibility and never writes to them.
        /// </summary>
        public CUIItemIcon ItemValueIcon;
        public CUIText ItemValueText;
        public CUIText MoneyValueText;
        public CUIText ExpValueText;
        public CUIText QuestValueText;
        public CUIText PassiveValue;
        public CUIText LocationValue;
        public CUIText RemainTimeValue;

        /// <summary>
        /// UpdateTime reads this switch. Set it true after setting EndTime. UpdateTime sets it back
        /// to false once the remaining time is zero or less, or 18250 days or more.
        /// </summary>
        public bool RemainTimeRun { get; set; }
        /// <summary>
        /// This is compared against the server clock's LocalTime reading, so it must be in the same
        /// local time basis.
        /// </summary>
        public System.DateTime EndTime { get; set; }
        /// <summary>
        /// Holds the width and height measured by the last SetType call. It stays zero until
        /// SetType has run.
        /// </summary>
        public Vector2 Size { get; private set; }

        /// <summary>
        /// Hiding every section first means a reused row that switches types never leaves the old
        /// section visible.
        /// </summary>
        public void SetType(EType type)
        {
            PassiveLabelSet.SetActive(false);
            RewardLabelSet.SetActive(false);
            DotLineSet.SetActive(false);
            NewLineSet.SetActive(false);
            ItemValueSet.SetActive(false);
            MoneyValueSet.SetActive(false);
            ExpValueSet.SetActive(false);
            QuestValueSet.SetActive(false);
            PassiveSet.SetActive(false);
            LocationSet.SetActive(false);
            SummaryLabelSet.SetActive(false);
            RemainTimeSet.SetActive(false);

            // Size starts at zero, so an EType value with no case gives a zero-sized collider and
            // Size.
            Vector2 size = Vector2.zero;
            switch (type)
            {
                case EType.DotLine:
                    {
                        DotLineSet.SetActive(true);
                        // The size is read from the section root's own widget after it has been
                        // activated.
                        var widget = DotLineSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.NewLine:
                    {
                        NewLineSet.SetActive(true);
                        var widget = NewLineSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.PassiveLabel:
                    {
                        PassiveLabelSet.SetActive(true);
                        var widget = PassiveLabelSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.RewardLabel:
                    {
                        RewardLabelSet.SetActive(true);
                        var widget = RewardLabelSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.ItemValue:
                    {
                        ItemValueSet.SetActive(true);
                        var widget = ItemValueSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.MoneyValue:
                    {
                        MoneyValueSet.SetActive(true);
                        var widget = MoneyValueSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.ExpValue:
                    {
                        ExpValueSet.SetActive(true);
                        var widget = ExpValueSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.QuestValue:
                    {
                        QuestValueSet.SetActive(true);
                        // QuestValue is sized as the per-axis maximum over the active UIWidgets in
                        // the section, including the root's own widget. Example: widgets of 200x30
                        // and 150x40 give 200x40.
                        var items = QuestValueSet.GetComponentsInChildren<UIWidget>();

                        foreach (UIWidget widget in items)
                        {
                            if (size.x < widget.localSize.x)
                            {
                                size.x = widget.localSize.x;
                            }
                            if (size.y < widget.localSize.y)
                            {
                                size.y = widget.localSize.y;
                            }
                        }
                    }
                    break;
                case EType.PassiveSet:
                    {
                        PassiveSet.SetActive(true);
                        var widget = PassiveSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.LocationSet:
                    {
                        LocationSet.SetActive(true);
                        var widget = LocationSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.SummaryLabelSet:
                    {
                        SummaryLabelSet.SetActive(true);
                        var widget = SummaryLabelSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
                case EType.RemainTimeSet:
                    {
                        RemainTimeSet.SetActive(true);
                        var widget = RemainTimeSet.GetComponent<UIWidget>();
                        size = widget.localSize;
                    }
                    break;
            }

            // The collider keeps its current depth and takes only the new width and height, so its
            // area follows the visible section. The GameObject must carry a BoxCollider.
            var box = gameObject.GetComponent<BoxCollider>();
            box.size = new Vector3(size.x, size.y, box.size.z);
            this.Size = size;
        }

        /// <summary>
        /// LateUpdate runs once per frame after all Update calls, so the countdown text refreshes
        /// every frame while it is running.
        /// </summary>
        void LateUpdate()
        {
            UpdateTime();
        }

        void UpdateTime()
        {
            // The guards below skip the work when the countdown is off, when the section reference
            // is missing, or when the row is not showing its RemainTimeSet section.
            if (false == this.RemainTimeRun)
            {
                return;
            }

            if (null == this.RemainTimeSet)
            {
                return;
            }

            if (false == RemainTimeSet.activeInHierarchy)
            {
                return;
            }

            System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            System.TimeSpan resultTime = this.EndTime - now;

            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_RemainTimeSet");

            // The message gets days, hours and minutes as arguments 0, 1 and 2, and seconds are
            // dropped. Example: 1 day 2:03:59 left shows as 1, 2, 3.
            string remainTime = string.Format(language, resultTime.Days, resultTime.Hours, resultTime.Minutes);

            this.RemainTimeValue.SetText(remainTime);

            // The text is written before this check, so the last frame still shows a value. After
            // RemainTimeRun turns false, the text stays as it is until a caller starts the
            // countdown again.
            if (18250 <= resultTime.Days || 0 >= resultTime.TotalSeconds)
            {
                RemainTimeRun = false;
            }
        }

        public enum EType
        {
            DotLine,
            NewLine,
            PassiveLabel,
            RewardLabel,
            ItemValue,
            MoneyValue,
            ExpValue,
            QuestValue,
            PassiveSet,
            LocationSet,
            SummaryLabelSet,
            RemainTimeSet
        }
    }
}
