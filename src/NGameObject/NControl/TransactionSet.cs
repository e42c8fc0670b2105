/*
 * Container control for the bag, storage, suit and item shop panels, with no back-button target.
 * LoadSubControl instantiates a prefab from Resources named after the requested type, parents it
 * under this control at unit scale, and returns the prefab's component of that type.
 */
using NBase.NProcess;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject;
using System;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class TransactionSet : IControl
    {
        #region UI Interface
        
        public Bag Bag;
        public Storage Storage;
        public Suit Suit;
        public ItemShop ItemShop;
        #endregion UI Interface

        public TransactionSet()
            : base()
        { }
        public override void SetBackButton()
        {
        }
        public T LoadSubControl<T>() where T : UnityEngine.MonoBehaviour
        {
            Type type = typeof(T);

            // Example: LoadSubControl<Bag>() loads UI/NObject/NTransactionSet/Bag. The object
            // stays instantiated even when default is returned because it lacks T.
            GameObject obj = (GameObject)Instantiate(Resources.Load("UI/NObject/NTransactionSet/" + type.Name));
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;

            T inst = obj.GetComponent<T>();
            if (null == inst)
                return default(T);

            return inst;
        }
    }
}
