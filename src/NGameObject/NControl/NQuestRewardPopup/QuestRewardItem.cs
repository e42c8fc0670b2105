/*
 * A reward entry that shows one of three sections, item, experience or money, chosen by SetType.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NQuestRewardPopup
{
    public class QuestRewardItem : MonoBehaviour
    {
        public GameObject ItemSet;
        public GameObject ExpSet;
        public GameObject MoneySet;
        public CUISprite ItemIcon;
        public CUIText ItemCountText;
        public CUIText NameText;

        /// <summary>
        /// All three sections are hidden first so a reused entry shows only the chosen one.
        /// ItemIcon, ItemCountText and NameText are not touched here, so the caller fills them.
        /// </summary>
        public void SetType(EType type)
        {
            ItemSet.SetActive(false);
            ExpSet.SetActive(false);
            MoneySet.SetActive(false);
            switch (type)
            {
                case EType.ItemSet:
                    ItemSet.SetActive(true);
                    break;
                case EType.ExpSet:
                    ExpSet.SetActive(true);
                    break;
                case EType.MoneySet:
                    MoneySet.SetActive(true);
                    break;
            }
        }


        public enum EType
        {
            ItemSet,
            ExpSet,
            MoneySet
        }
    }
}
