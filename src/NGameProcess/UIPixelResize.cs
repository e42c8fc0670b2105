/*
 * Option-menu handler that flips the camera manager's UiPixelResizeCtrl flag on each release and
 * updates the option window's label to match.
 */
using NBase.NObject;
using NGameObject.NObject;
using UIBase;
using UnityEngine;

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
                    /// UIPixelResize on/off
                    /// </summary>
                    public class UIPixelResize : IHandler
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
                            // The flag is stored on the camera manager, not on this handler, so
                            // each press flips whatever value the manager currently holds.
                            UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl = !UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl;
                            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                            // The label is chosen from the value read back after the toggle.
                            // Starting from false, one press sets true and shows ON, and a second
                            // press shows OFF.
                            if (UIMain.Instance.CameraManager.UiPixelResizeCtrl == true)
                            {
                                // Field.Option must be loaded here, since its Control is read
                                // without a null check.
                                Field.Option.Control.UIPixelResizeText.text = "UI Pixel Resize : ON";
                            }
                            else
                            {
                                Field.Option.Control.UIPixelResizeText.text = "UI Pixel Resize : OFF";    
                            }
                        }
                        #endregion // IHandler Void
                    }
                }
            }
        }
    }
}
