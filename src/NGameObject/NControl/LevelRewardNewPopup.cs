/*
 * Widget references for a level reward popup with an item list and a crystal list, plus two sprite
 * names. SetBackButton pushes BtnClose onto StackBackButton.
 */
using NGameObject.NControl.NLevelRewardNewPopup;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    public class LevelRewardNewPopup : IControl
    {
        public CUISprite TitleSprite;

        public CUIListNew ItemList;
        public CUIListNew CrystalList;

        public CUIButton BtnClose;
        public CUIButton BtnBuy;
        public CUIButton BtnDetail;

        public string TitleSprite_ios;
        public string BtnBuy_ios;



        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
