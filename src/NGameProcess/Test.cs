/*
 * Option-menu handler whose four IHandler callbacks all have empty bodies, so presses, long
 * presses and hovers on a button using it do nothing.
 */
using UnityEngine;
using Common;
using NHandler;
using NGameObject.NControl;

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
                    /// 테스트
                    /// </summary>
                    public class Test : NBase.NObject.IHandler
                    {
                        private int index = 3;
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
                }
            }
        }
    }
}
