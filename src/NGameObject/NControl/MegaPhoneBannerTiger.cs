/*
 * Animated tiger version of the megaphone banner, holding only its sprite and its entrance and
 * walk-out tweens; it registers no back button.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NTable;
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;

namespace NGameObject.NControl
{
    public class MegaphoneBannerTiger : IControl
    {

        public CUIPackedSprite Tiger;
        public TweenPosition AppearAnimation;
        public TweenPosition WalkOutAnimation;

        public override void SetBackButton()
        {
        }
    }
}
