/*
 * Opens the settings window from the option menu. OnUp loads the Setup UI only when Field.Setup is
 * null, and stores the loader's return value there. LoadCompleteUI then enables the control and
 * attaches the close, coupon, online link and push tab handlers. Last, it selects the push tab
 * from the saved TapjoyPush option.
 */
using UnityEngine;
using Common;
using ClientLogic.NXml;
using NGameObject.NObject;
using NBase.NObject;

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
                    /// 설정창을 띄운다.
                    /// </summary>
                    public class Setup : IHandler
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
                            #region Argument - Error
                            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                            // A non-null Field.Setup means the window is already loaded, so
                            // repeated presses load nothing more.
                            if(Field.Setup != null)
                            {
                                return;
                            }
                            #endregion // Argument - Error

                            #region Business
                            // Storing the result here is what makes the guard above block later
                            // presses.
                            Field.Setup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Setup>.Load(LoadCompleteUI);
                            #endregion // Business
                        }
                        #endregion IHandler Void

                        private void LoadCompleteUI(
                             NGameObject.NObject.NField.NControl.Setup objectControl)
                        {
                            #region Argument - Error
                            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                            // The assert holds only when the callback runs after OnUp has stored
                            // Load's return value in Field.Setup.
                            Swift.Infra.Trace.Assert(objectControl == Field.Setup);
                            NGameObject.NControl.Setup SetupControl = Field.Setup.Control;
                            #endregion // Argument - Error

                            #region Business
                            SetupControl.Enable(true);
                            SetupControl.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NSetup.Close();
                            SetupControl.CouponButton.Handler = new NGameProcess.NField.NHandler.NControl.NSetup.Coupon();
                            SetupControl.OnlineLinkButton.Handler = new NGameProcess.NField.NHandler.NControl.NSetup.OnlineLink();
                            SetupControl.PushTab.SetHandler(new NField.NHandler.NControl.NSetup.SelectPush());
                            // Reads the TapjoyPush cell from the Option table under Root.
                            NBase.NFileCache.NFeature.Table Table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
                            string tapjoyStr = NBase.NFileCache.NFunction.Config.GetCell(Table, "TapjoyPush");
                            // True is the default, used when the cell is null or empty.
                            bool isTapjoy = true;
                            if (string.IsNullOrEmpty(tapjoyStr) == false)
                                isTapjoy = System.Convert.ToBoolean(tapjoyStr);
                            // Tab 0 stands for push on and tab 1 for off. A stored "False" gives
                            // isTapjoy false and index 1, and an empty cell gives index 0.
                            int index = isTapjoy ? 0 : 1;
                            SetupControl.PushTab.Change(index);
                            #endregion // Business
                        }
                    }
                }
            }
        }
    }
}
