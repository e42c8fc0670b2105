using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Character stat screen: the character, its job picture and its stats.
    /// </summary>
    public class Stat : IControl
    {
        public CUITexture Texture;
        public CUIText ClassName;
        public CUITextDouble NameDouble;
        public CUITextDouble LevelDouble;
        public CUIText Combat;
        public CUISlider HPSlider;
        public CUIText HP;
        public CUISlider MPSlider;
        public CUIText MP;
        public CUIText PhysicalDamage;
        public CUIText MagicDamage;
        public CUIText PhysicalDefense;
        public CUIText MagicDefense;
        public CUIText HPStat;
        public CUIText MPStat;
        public GameObject AttachPoint;
        public CUISprite AttachBackground;
        public CUIListNew StatList;
        public CUIButton SwapButton;
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        /// <summary>
        /// Builds the list with its one stat row, which the stat function then fills.
        /// </summary>
        public void Init()
        {
            StatList.RemoveAll();
            StatList.Add(new UIBase.NComponent.NList.ListItem(), false);
        }
    }
}
