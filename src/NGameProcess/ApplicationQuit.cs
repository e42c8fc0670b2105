/*
 * Button handler for the runtime permission popup that ends the application when a press is
 * released. Only OnUp acts; down, long-down and hover are left empty, so pressing or hovering
 * alone does nothing.
 */
using UnityEngine;

namespace NGameProcess
{
    namespace NStatic
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NRuntimePermissionPopup
                {
                    public class ApplicationQuit : NBase.NObject.IHandler
                    {
                        public ApplicationQuit()
                        {
                        }

                        public void OnDown()
                        {
                        }

                        public void OnLongDown()
                        {
                        }

                        public void OnHover()
                        {
                        }

                        public void OnUp()
                        {
                            // In a built player Application.Quit closes the app, but in the Unity
                            // editor the call has no effect.
                            Application.Quit();
                        }
                    }
                }
            }
        }
    }
}
