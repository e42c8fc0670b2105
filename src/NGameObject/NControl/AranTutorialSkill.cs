/*
 * UI control with no fields. SetBackButton is empty, so it pushes no back button.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;

    public class AranTutorialSkill : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
