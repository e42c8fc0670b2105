/*
 * Shows a returning-player reward popup, choosing one of three package panels from how many
 * rewards the table entry lists. Awake maps the counts 2, 3 and 5 to the panels. Open looks the
 * entry up, opens the matching panel and adopts that panel's confirm button, which SetBackButton
 * then registers. Open must run after Awake, and SetBackButton after a successful Open, or
 * ConfirmButton is still unset.
 */
using Logic.NTable.NDynamic;
using NGameObject.NControl;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ComebackUserRewardPopup : IControl
    {
        /// <summary>
        /// Values equal the reward counts used as keys in packageTree.
        /// </summary>
        public enum EType
        {
            None = 0,
            Two = 2,
            Triple = 3,
            Five = 5
        }

        public enum EColor
        {
            Green,
            Blue
        }

        public NGameObject.NControl.NComebackUserRewardPopup.Package TwoPackage;

        public NGameObject.NControl.NComebackUserRewardPopup.Package TriplePackage;

        public NGameObject.NControl.NComebackUserRewardPopup.Package FivePackage;

        [HideInInspector]
        public CUIButton ConfirmButton;

        private Dictionary<int, NGameObject.NControl.NComebackUserRewardPopup.Package> packageTree = new Dictionary<int, NGameObject.NControl.NComebackUserRewardPopup.Package>();

        public void Awake()
        {
            // Dictionary.Add throws on a repeated key, so this mapping is built once per object.
            this.packageTree.Add(2, this.TwoPackage);
            this.packageTree.Add(3, this.TriplePackage);
            this.packageTree.Add(5, this.FivePackage);
        }

        /// <summary>
        /// Returns without opening anything when the table has no entry for tableIndex, or when its
        /// reward count has no panel. An entry with three rewards opens TriplePackage; one with
        /// four opens nothing.
        /// </summary>
        public void Open(NBase.NObject.IHandler handler, uint tableIndex)
        {
            ComebackUser container;
            bool isOk = Logic.NTable.NDynamic.Static.Instance.ComebackUserContainer.Tree.TryGetValue(tableIndex, out container);
            if (isOk == false)
            {
                return;
            }

            int tableSize = container.RewardTree.Count;
            NGameObject.NControl.NComebackUserRewardPopup.Package package;
            isOk = this.packageTree.TryGetValue(tableSize, out package);
            if (isOk == false)
            {
                return;
            }

            package.Open(handler, tableIndex);
            this.ConfirmButton = package.ConfirmButton;
        }

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ConfirmButton);
        }
    }
}
