/*
 * UI control that holds a screen-effect reference and registers no back button.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;

    public class AranBoost : IControl
    {
        public CUIScreenEffect BoostEffect;

        public override void SetBackButton()
        {
        }
    }
}
