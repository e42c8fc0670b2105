/*
 * Release handler on the XigncodePopup that ends the application. Like the runtime permission
 * popup's handler of the same name, it reacts only to OnUp and leaves down, long-down and hover
 * empty.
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
                namespace NXigncodePopup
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
                            // Nothing else is closed or saved first; the release goes straight to
                            // Application.Quit.
                            Application.Quit();
                        }
                    }
                }
            }
        }
    }
}
