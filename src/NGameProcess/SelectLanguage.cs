/*
 * Option-menu handler that shows the language popup menu on release, reaching it through the
 * Option control on the shared Field.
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
                    public class SelectLanguage : NBase.NObject.IHandler
                    {
                        public SelectLanguage()
                        {
                        }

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
                            // Only activates popupMenu. No items are cleared or added here, so the
                            // menu shows whatever it already holds. Field.Option must be loaded,
                            // since its Control is read without a check.
                            NGameObject.NControl.Option control = NGameObject.NObject.Static.Instance.Field.Option.Control;
                            control.popupMenu.gameObject.SetActive(true);
                        }
                        #endregion IHandler Void
                    }
                }
            }
        }
    }
}
