/*
 * Release handler for the royal package popup's close button. OnUp hands the closing to
 * RoyalPackagePopup.Close, and the other three IHandler callbacks are empty, so only releasing a
 * press closes the popup.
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
                namespace NRoyalPackagePopup
                {
                    public class Close : NBase.NObject.IHandler
                    {
                        public Close()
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
                            NGameProcess.NStatic.NFunction.RoyalPackagePopup.Close();
                        }
                    }
                }
            }
        }
    }
}
