/*
 * Option-menu handler that turns the DebugDisplay child of the UIMain object on and off with each
 * release.
 */
using NBase.NObject;
using Swift.Infra;
using Common;
using NHandler;
using UnityEngine;
using UIBase;
using NGameObject.NObject;

namespace NGameProcess
{
    namespace NField
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NOption
                {
                    public class Valuation : IHandler
                    {
                        /// <summary>
                        /// The flag is static, so all Valuation instances share one toggle. It
                        /// starts false, so the first press shows the display.
                        /// </summary>
                        static private bool isShow = false;
                        #region IHandler Void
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
                            isShow = !isShow;
                            if (isShow == true)
                            {
                                // Transform.FindChild searches only the direct children of
                                // UIMain's transform by name. If no child is named DebugDisplay,
                                // it returns null and the next line throws.
                                Transform debugDisplay = UIBase.UIMain.Instance.gameObject.transform.FindChild("DebugDisplay");
                                debugDisplay.gameObject.SetActive(true);
                            }
                            else
                            {
                                // The hide path repeats the same lookup. The flag has already
                                // flipped before either lookup, so it counts presses rather than
                                // reading the display's actual state.
                                Transform debugDisplay = UIBase.UIMain.Instance.gameObject.transform.FindChild("DebugDisplay");
                                debugDisplay.gameObject.SetActive(false);
                            }
                        }
                        #endregion // IHandler Void
                    }
                }
            }
        }
    }
}
