/*
 * Holds the wait-room exit prompt's confirm and cancel buttons, which are assigned in the
 * Inspector; the class has no behavior of its own.
 */
namespace NGameObject
{
    using UnityEngine;

    namespace NControl
    {
        namespace NThemaDungeon
        {
            namespace NNetPyramid {
                namespace NWaitRoom
                {
                    public class Exit : MonoBehaviour
                    {
                        public UIBase.NComponent.CUIButton ConfirmButton;
                        public UIBase.NComponent.CUIButton CancelButton;
                    };
                }
            }
        }
    }
}
