/*
 * Release handler in the royal package popup that opens a fixed web page through the toy facade's
 * ShowWeb. Only OnUp acts. The address is written into this line, so showing a different page
 * means editing it.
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
                    public class Regulation : NBase.NObject.IHandler
                    {
                        public Regulation()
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
                            // Nothing here closes the popup, so it remains as it was after the
                            // page is requested.
                            NGameObject.NToy.Static.Instance.Facade.ShowWeb("http://m.publisher.example/terms/60");
                        }
                    }
                }
            }
        }
    }
}
