/*
 * Guest lobby screen with a server button group and a character group that shows name, class and
 * the four stat values, plus return and start buttons. JobFlyweight and Initialized are settable
 * properties for other code. EButtonType names one external entry and four internal ones.
 */
#region

using Flyweight = ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
using UIBase.NComponent;

#endregion

namespace NGameObject.NControl
{
    using CUIText = UIBase.NComponent.CUIText;

    public class GuestLobby : IControl
    {
        #region DataModel

        public enum EButtonType
        {
            External,
            Internal1,
            Internal2,
            Internal3,
            Internal4,
        }

        #endregion

        public CUIText VersionLabel;
        public CUIGroup ServerButtonGroup;
        public CUIButton ReturnTitleButton;
        public CUIButton ReturnServerButton;
        public CUIButton StartGameButton;
        public CUIText Name;
        public CUIText ClassName;
        public CUIText StrValue;
        public CUIText IntValue;
        public CUIText DexValue;
        public CUIText LukValue;
        public CUIGroup AttachPoint;
        public CUIGroup EffectPoint;
        public UnityEngine.GameObject ServerGroup;
        public UnityEngine.GameObject CharacterGroup;

        public Flyweight JobFlyweight { get; set; }

        public bool Initialized { get; set; }

        public override void SetBackButton()
        {
        }
    }
}
