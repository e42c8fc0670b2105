/*
 * Holds the state of a storage transaction: the EMode for money, withdraw or store, the focused
 * storage item, and the stored control reference.
 */
using UnityEngine;
using Swift;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        namespace NTransactionSet
        {
            public class Storage
            {
                NGameObject.NControl.NTransactionSet.Storage _control;

                public NGameObject.NControl.NTransactionSet.Storage Control
                {
                    get
                    {
                        return this._control;
                    }
                }

                /// <summary>
                /// Money is the first EMode member, so it is the mode until one is assigned.
                /// </summary>
                public Storage.EMode StorageMode { get; set; }

                public Logic.NFeature.Item FocusStorageItem { get; set; }

                public enum EMode
                {
                    Money,
                    Withdraw,
                    Store,
                }
            }
        }
    }
}
