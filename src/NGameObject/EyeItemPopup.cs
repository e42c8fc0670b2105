/*
 * Popup control that exposes a close button and an info list; its back-button and tutorial
 * overrides are empty, so it pushes nothing onto the back-button stack.
 */
namespace NGameObject
{
    using UIBase;
    using UIBase.NComponent;
    using UIBase.NObject.NList;

    namespace NControl
    {
        namespace NThemaDungeon {
            namespace NNetPyramid {
                public class EyeItemPopup : IControl
                {
                    public CUIButton CloseButton;
                    public CUIListNew InfoList;
                    

                    public override void SetBackButton()
                    {

                    }

                    public override void SetTutorial() { }
                }
            }
        }
    }
}
