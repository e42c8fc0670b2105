/*
 * Holds a package shop popup's widgets: a vertical tab list, an attach point, a charge button, and
 * paired foreground and background texts for each of three currency values. CloseButton is
 * registered for back navigation.
 */
using Logic;
using Logic.NEvent;
using NGameObject.NControl;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    public class CombinedPackagePopup : IControl
    {
        public CUIListNew VerticalTabList;

        public CUIButton CloseButton;

        public GameObject AttachPoint;

        public CUIButton CristalChargeButton;

        public CUIText CristalValueTextFG;

        public CUIText CristalValueTextBG;

        public CUIText GoldleafValueTextFG;

        public CUIText GoldleafValueTextBG;

        public CUIText MethoValueTextFG;

        public CUIText MethoValueTextBG;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
    }
}
