/*
 * Guild guardian screen with a progress slider, money, count and level labels, a thumbnail, close
 * and tribute buttons, and a guardian Flyweight and leftCount for other code to fill; CloseButton
 * is registered for back.
 */
#region

using ClientLogic.Table.NFlyweight.NLanguage;
using Flyweight = Logic.NTable.NFlyweight.NGuild.Guardian.Flyweight;
using UIBase.NComponent;

#endregion

namespace NGameObject.NControl
{
    public class GuildGuardian : IControl
    {
        public UISlider progressBar;
        public UILabel lbMoney;
        public UILabel lbCount;
        public UILabel lbLevel;
        public UISprite Thumbnail;

        public CUIButton CloseButton;
        public CUIButton TributeButton;
        public Flyweight flyweight;
        public int leftCount;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
