/*
 * A scoreboard list row that shows one of four sections (title, score, dotted line or text) and
 * remembers the chosen type and its measured size. SetType hides all sections and activates the
 * chosen one. It then copies that section's UIWidget localSize into the row's BoxCollider and into
 * the size field. Type and Size are read-only views of what the last SetType stored. TaskFlyweight
 * and PassiveIndex are plain storage for callers.
 */
using Swift.Infra;

using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NQuestScoreboard
{
    public class QuestScoreItem : UIListItem
    {
        public GameObject TitleSet;
        public GameObject ScoreSet;
        public GameObject DotLineSet;
        public GameObject TextSet;

        public CUISprite TitleNormalIcon;
        public CUISprite TitleRemoteIcon;
        public CUIText TitleName;

        public CUIText ScoreName;
        public CUIText ScoreValue;
        public CUIText ScoreMaxValue;

        public CUIText TextMemo;

        /// <summary>
        /// Only SetType writes these backing fields. They hold their defaults, Title and zero,
        /// until SetType is first called.
        /// </summary>
        EType type;
        Vector2 size;

        public EType Type
        {
            get { return this.type; }
        }

        public Vector2 Size
        {
            get { return this.size; }
        }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight TaskFlyweight { get; set; }
        public byte PassiveIndex { get; set; }

        public void SetType(EType type)
        {
            this.type = type;

            TitleSet.SetActive(false);
            ScoreSet.SetActive(false);
            DotLineSet.SetActive(false);
            TextSet.SetActive(false);

            // Every EType case below assigns this widget, so the collider step expects each
            // section root to carry a UIWidget.
            UIWidget widget = null;
            switch (type)
            {
                case EType.Title:
                    TitleSet.SetActive(true);
                    widget = TitleSet.GetComponent<UIWidget>();
                    break;
                case EType.Score:
                    ScoreSet.SetActive(true);
                    widget = ScoreSet.GetComponent<UIWidget>();
                    break;
                case EType.DotLine:
                    DotLineSet.SetActive(true);
                    widget = DotLineSet.GetComponent<UIWidget>();
                    break;
                case EType.Text:
                    TextSet.SetActive(true);
                    widget = TextSet.GetComponent<UIWidget>();
                    break;
            }

            // The collider keeps its existing depth and only width and height follow the section.
            // Example: a 300x24 title section gives a 300x24 collider.
            BoxCollider box = gameObject.GetComponent<BoxCollider>();
            box.size = new Vector3(widget.localSize.x, widget.localSize.y, box.size.z);
            this.size = widget.localSize;
        }

        public enum EType
        {
            Title,
            Score,
            DotLine,
            Text
        }
    }
}
