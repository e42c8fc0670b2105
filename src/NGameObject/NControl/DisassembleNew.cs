/*
 * Shows a multi-item disassemble list with a total value. Each frame, it switches row prices and
 * the total between original and hot-time values. Update compares whether the hot-time table holds
 * hottimeType with whether HotTimeTag is active, and recomputes only on a mismatch. The tag's
 * active state therefore records which pricing is displayed. SetBackButton and SetTutorial do
 * nothing.
 */
using Logic;
using static Logic.HotTime;
using Logic.NFeature;
using Logic.NProtocol;
using NGameObject.NControl.NDisassembleNew;
using Swift.Infra.Basis;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    public class DisassembleNew : IControl
    {
        public CUIListNew List;

        public CUIButton DisassembleButton;

        public CUIText ItemCount;

        public CUIText Metho;

        public CUISprite EffectWhite;

        public GameObject InputblockForward;

        public GameObject EmptyMessage;

        public GameObject HotTimeTag;

        [HideInInspector]
        public int TotalMetho;

        /// <summary>
        /// Key looked up in the hot-time value table.
        /// </summary>
        [HideInInspector]
        private int hottimeType = 4013;

        public override void SetBackButton()
        {
            
        }

        public override void SetTutorial()
        {
        }

        public void Update()
        {
            // Hot time began. Each row gets its origin value minus the origin times the Percent
            // built from the stock value, shown after the struck-through original. The total
            // becomes the sum of these reduced values. For example, an origin of 1000 whose
            // product with the percent is 200 shows 800.
            if (Logic.Static.HotTime.ValueTree.ContainsKey(this.hottimeType) == true
                && this.HotTimeTag.activeSelf == false)
            {
                Stock stockHottime = Logic.Static.HotTime.ValueTree[this.hottimeType];
                this.HotTimeTag.SetActive(true);

                int totalMetho = 0;
                foreach (var item in this.List.ListItem)
                {
                    // Each row is assumed to be an NDisassembleNew.ListItem.
                    NDisassembleNew.ListItem DisassembleListItem = item.Item as NDisassembleNew.ListItem;
                    
                    Percent p = new Percent(stockHottime.value);
                    DisassembleListItem.HottimeMetho = DisassembleListItem.OriginMetho - (DisassembleListItem.OriginMetho * p);
                    DisassembleListItem.Metho.SetText("[777777][s]" + DisassembleListItem.OriginMetho + "[/s][-] " + DisassembleListItem.HottimeMetho);
                    DisassembleListItem.HotTimeTag.SetActive(true);

                    totalMetho += DisassembleListItem.HottimeMetho;
                }
                this.TotalMetho = totalMetho;
                this.Metho.SetText(totalMetho);
            }
            else if (Logic.Static.HotTime.ValueTree.ContainsKey(this.hottimeType) == false
                && this.HotTimeTag.activeSelf == true)
            {
                // Hot time ended: the rows and the total return to their original values, and the
                // row tags are hidden.
                this.HotTimeTag.SetActive(false);

                int totalMetho = 0;
                foreach (var item in this.List.ListItem)
                {
                    NDisassembleNew.ListItem DisassembleListItem = item.Item as NDisassembleNew.ListItem;
                    
                    DisassembleListItem.Metho.SetText(DisassembleListItem.OriginMetho);
                    DisassembleListItem.HotTimeTag.SetActive(false);

                    totalMetho += DisassembleListItem.OriginMetho;
                }
                this.TotalMetho = totalMetho;
                this.Metho.SetText(totalMetho);
            }
        }
    }
}
