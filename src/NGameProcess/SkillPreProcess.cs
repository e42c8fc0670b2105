/*
 * Option-menu handler with empty OnDown, OnLongDown and OnHover callbacks. Its OnUp only reads the
 * shared Field into a local and does nothing further with it, so a press has no visible effect.
 */
using NBase.NObject;
using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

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
                    public class SkillPreProcess : IHandler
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
                            #endregion // Argument - Error
                        }
                        #endregion IHandler Void
                    }
                }
            }
        }
    }
}
