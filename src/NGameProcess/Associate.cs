/*
 * Option-menu button handlers that send game requests or call the Tapjoy listener when a press is
 * released. Each class implements IHandler with empty OnDown, OnLongDown and OnHover bodies, so
 * all of its work happens in OnUp. The Tapjoy calls go through the TapjoyListener held by the
 * NHandler.Main singleton, reached through SingletonMonoBehaviour<Main>.Instance. TJAppLaunch and
 * TJStageFailed instead send requests through classes under Logic.NPerform.NGame.NOperate. No
 * handler keeps state between presses.
 */
using UnityEngine;
using Common;
using NHandler;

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
                    /// <summary>
                    /// 탭조이 앱 실행
                    /// </summary>
                    public class TJAppLaunch : NBase.NObject.IHandler
                    {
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

                        /// <summary>
                        /// On release, sends one association request. The two enum members are cast
                        /// to int before they are passed to Send.
                        /// </summary>
                        public void OnUp()
                        {
                            #region Business
                            // The arguments are, in order: the CONNECT state, the TAP_JOY service,
                            // a fixed identifier string and an empty trailing string.
                            Logic.NPerform.NGame.NOperate.QA_Association.Send((int)Association.ASSOCIATE_STATE.CONNECT, 
                                (int)Association.ASSOCIATE_SERVICE.TAP_JOY, 
                                "YOUR_TAPJOY_ID", 
                                string.Empty);
                            #endregion // Business

                        }
                        #endregion IHandler Void
                    }
                    /// <summary>
                    /// Implements the handler interface with all four callbacks left empty, so
                    /// pressing a button that uses it does nothing.
                    /// </summary>
                    public class TJAwardCurrency : NBase.NObject.IHandler
                    {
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
                        }
                        #endregion IHandler Void
                    }
                    /// <summary>
                    /// On release, asks the Tapjoy listener for the currency balance. The call
                    /// takes no arguments, and the handler ignores anything the call returns.
                    /// </summary>
                    public class TJCurrencyBalance : NBase.NObject.IHandler
                    {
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
                            #region Business
                            // Main.Instance and its TapjoyListener are read without null checks,
                            // so both must be set before the button is released.
                            global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.GetCurrencyBalance();
                            #endregion // Business

                        }
                        #endregion IHandler Void
                    }
                    /// <summary>
                    /// On release, asks the Tapjoy listener to create the placement named
                    /// "InsufficientCurrency".
                    /// </summary>
                    public class TJInsufficientCurrency : NBase.NObject.IHandler
                    {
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
                            #region Business
                            // The placement name is a fixed string, so every press asks for the
                            // same placement.
                            global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.CreatePlacement("InsufficientCurrency");
                            #endregion // Business

                        }
                        #endregion IHandler Void
                    }
                    /// <summary>
                    /// On release, asks the Tapjoy listener to spend a fixed amount of 10. Each
                    /// press spends again, with no guard against repeated presses.
                    /// </summary>
                    public class TJSpendCurrency : NBase.NObject.IHandler
                    {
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
                            #region Business
                            global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.SpendCurrency(10);
                            #endregion // Business

                        }
                        #endregion IHandler Void
                    }
                    /// <summary>
                    /// On release, sends an online-ID choice request with a fixed string. Nothing
                    /// here reads stage state.
                    /// </summary>
                    public class TJStageFailed : NBase.NObject.IHandler
                    {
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
                            #region Business
                            // The argument is a literal, so every press sends the same ID, whoever
                            // is logged in.
                            Logic.NPerform.NGame.NOperate.QA_ChoiceOnlineID.Send("testuser01");
                            #endregion // Business

                        }
                        #endregion IHandler Void
                    }
                }
            }
        }
    }
}
