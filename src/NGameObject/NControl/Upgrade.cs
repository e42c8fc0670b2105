/*
 * Upgrade screen control holding close and start buttons, a slot tab, lbMoney and lbStarForce
 * labels, current and next UpgradeInfo, option labels, and a public selectIndex. The close button
 * is the back-button target.
 */
using NBase.NProcess;
using NGameObject.NObject;
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NUpgrade;

namespace NGameObject.NControl
{
    public class Upgrade : IControl
    {
        public CUIButton btnClose;
        public CUIButton btnStart;
        public CUITab tabSlots;
        public UILabel lbMoney;
        public UILabel lbStarForce;

        public UpgradeInfo currentInfo;
        public UpgradeInfo nextInfo;

        public UILabel labelItemOption;
        public UILabel lableItemMainOption;
        public UILabel labelOptionFailed;
        public UILabel labelOptionSuccess;
        public int selectIndex;

        public Upgrade()
            : base()
        { }
        public override void SetBackButton()
        {
            StackBackButton.Push(btnClose);
        }
        
    }
}
