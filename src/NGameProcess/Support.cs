/*
 * Release handler for the support button of the XigncodePopup. It reads the error code stored on
 * NFunction.XigncodePopup and picks a help page for it from a fixed table of codes. It then opens
 * that page in the browser and quits the application. If no error code is stored, the press does
 * nothing.
 */
using UnityEngine;
using UIBase;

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
                    public class Support : NBase.NObject.IHandler
                    {
                        public Support()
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
                            // A null or empty code means no error was recorded, so the press
                            // neither opens a page nor quits.
                            if (string.IsNullOrEmpty(NFunction.XigncodePopup.errorCode))
                                return;

                            string url = string.Empty;

                            // Matching is on the exact string, including the 0x prefix and
                            // upper-case hex digits. A code written any other way falls to the
                            // default page.
                            switch (NFunction.XigncodePopup.errorCode)
                            {
                                case "0xE0191015": { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54639&direct=direct"; } break;
                                case "0xE0191016": { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54641&direct=direct"; } break;
                                case "0xE0191017": { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54638&direct=direct"; } break;
                                case "0xE0191018": { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54642&direct=direct"; } break;
                                case "0xE0191019": { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54640&direct=direct"; } break;
                                case "0xE019100B": { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54639&direct=direct"; } break;
                                case "0xE019100E": { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54642&direct=direct"; } break;
                                // Unlisted codes still get a page, so OpenURL always receives a
                                // non-empty address.
                                default: { url = "http://cs.publisher.example/HelpBoard/Publisher?gamecode=280&category=54640&direct=direct"; } break;
                            }

                            // OpenURL comes before Quit so the page is requested before the app
                            // ends.
                            Application.OpenURL(url);
                            Application.Quit();
                        }
                    }
                }
            }
        }
    }
}
