/*
 * Option-menu handler whose four IHandler callbacks all have empty bodies, so a press, long press
 * or hover on a button using it has no effect.
 */
using UnityEngine;
using Common;
using NHandler;
using NBase.NFileCache;
using NBase.NObject;
using NGameObject.NObject;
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
                    /// 유저정보
                    /// </summary>
                    public class UserInfo : NBase.NObject.IHandler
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
                        #endregion // IHandler Void
                    }
                }
            }
        }
    }
}
