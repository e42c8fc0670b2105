/*
 * Holds the widget references and sprite names for a high-level reward popup, and manages the rows
 * of its crystal list. SerachCrystalItem finds a crystal row by its table index. RemoveListItemAll
 * takes every row out of CrystalList and destroys each row's GameObject. BonusList and the
 * sprite-name strings are exposed for other code and are not used here.
 */
using NGameObject.NControl.NLevelRewardHighPopup;
using System;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    public class LevelRewardHighPopup : IControl
    {
        public CUIText TextLevelGoal;
        public CUISprite LevelIcon;
        public CUIText TextLevelReward;
        public CUIButton BtnLevelReward;

        public CUIListNew CrystalList;
        public CUIListNew BonusList;

        public CUIButton BtnClose;
        public CUIButton BtnBuy;
        public CUIButton BtnDetail;

        public GameObject Desc_ios;
        public GameObject Desc_aos;

        /// describe: 상단에 IOS 팁 문구에 대한 타이틀 이미지
        public string TitleIconDefault = "tip-text-android";
        public string TitleIconDollar = "tip-text-ios";

        /// describe: 보상을 받지 못한 상태에서, 버튼의 이미지 리스트 세팅
        public string BtnBasicDefault = "receive-button-02";

        /// describe: 보상을 받을 수 있는 상태에서, 버튼의 이미지 리스트 세팅
        public string BtnBasicSuccess = "button-01";

        /// describe: 다이아 구매 버튼의 이미지 리스트 세팅
        public string BtnBuyAciveDefault = "pay-button-02";
        public string BtnBuyAciveDollar = "pay-button-01";

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }

        /// <summary>
        /// Linear search that returns the first row whose TableIndex equals tableIndex. It returns
        /// null when CrystalList or its ListItem collection is null, or when no row matches.
        /// </summary>
        public LevelRewardHighItem SerachCrystalItem(int tableIndex)
        {
            LevelRewardHighItem _item = null;
            if (null != CrystalList && null != CrystalList.ListItem)
            {
                for (int i = 0; i < CrystalList.ListItem.Count; ++i)
                {
                    var item = CrystalList.ListItem[i].Item as LevelRewardHighItem;
                    if (!item.TableIndex.Equals(tableIndex))
                    {
                        continue;
                    }

                    _item = item;
                    break;
                }
            }

            return _item;
        }

        public void RemoveListItemAll()
        {
            if (null == this.CrystalList || null == this.CrystalList.ListItem)
            {
                return;
            }

            // Walks from the last index down to 0, so removing the current entry never shifts an
            // entry that is still to be visited.
            for (int i = this.CrystalList.ListItem.Count - 1; 0 <= i; --i)
            {
                UIBase.NComponent.NList.ListItem item = this.CrystalList.ListItem[i];
                UIListItem listItem = item.Item;

                this.CrystalList.ListItem.Remove(item);

                // DestroyImmediate removes the row's GameObject at once rather than at the end of
                // the frame, so it is gone before this method returns.
                GameObject.DestroyImmediate(listItem.gameObject);
                listItem = null;
            }

            this.CrystalList.ListItem.Clear();
        }
    }
}
