/*
 * Holds the widgets and purchase totals for a buy-confirmation panel, and switches between a
 * hot-time layout and a normal layout. Each frame it checks whether Logic.Static.HotTime.ValueTree
 * holds the key in HotTimeType. TotalCost, TotalHotTimeCost and EnterData are public but hidden
 * from the Inspector.
 */
using System.Collections.Generic;

using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewBuyConfirmPopup : MonoBehaviour
    {
        public List<CUISprite> BuffIconSpriteList;
        [HideInInspector]
        public long TotalCost = 0;
        [HideInInspector]
        public long TotalHotTimeCost = 0;
        [HideInInspector]
        public Logic.NPerform.NGame.NMiniDungeon.QA_Enter.Data EnterData = new Logic.NPerform.NGame.NMiniDungeon.QA_Enter.Data();
        public CUISprite SpritePlayTime;
        public CUIText TextPlayTime;
        public CUIText TextTicketCost;
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
        public GameObject BuffNoneObject;

        public CUIText TextCashHotTimeOriginCost;
        public CUIText TextCashHotTimeCost;
        public CUIText TextCashCost;
        public GameObject HotTimeObject;
        public GameObject NormalObject;
        [HideInInspector]
        private int HotTimeType = 4008;

        /// <summary>
        /// Runs every frame. SetActive is called only when HotTimeObject's state disagrees with the
        /// table, so a steady state costs just the lookups. The two objects are always toggled
        /// together, so they stay opposite only if they start opposite.
        /// </summary>
        public void Update()
        {
            if (Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType)) {
                if (!HotTimeObject.activeSelf) {
                    HotTimeObject.SetActive(true);
                    NormalObject.SetActive(false);
                }
            } else if (!Logic.Static.HotTime.ValueTree.ContainsKey(HotTimeType)) {
                if (HotTimeObject.activeSelf) {
                    HotTimeObject.SetActive(false);
                    NormalObject.SetActive(true);
                }
            }
        }
    }
}
