/*
 * Holds a list row of rate texts and a list of sprites. SetBlankSprite resets every sprite in
 * listSprite to the sprite named Blank65; with an empty list it does nothing.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl
{
    public class RateInfoPopupListItem : UIListItem
    {
        public CUIText ItemText;
        public CUIText ClassText;
        public CUIText LevelText;
        public CUIText TransactionText;
        public CUIText RateText;

        public List<CUISprite> listSprite = new List<CUISprite>();

        public void SetBlankSprite()
        {
            foreach (CUISprite sprite in this.listSprite)
            {
                sprite.SetSprite("Blank65", false);
            }
        }
    }
}
