/*
 * Keeps a capped queue of inactive damage sprites under a "DamageFontPool" object, and makes new
 * ones from an asynchronously loaded prefab when the queue is empty. Dequeue returns null until
 * that prefab has loaded. Enqueue deactivates and reparents returned sprites, or destroys them
 * once the queue is over its limit.
 */
using System.Collections.Generic;
using NBase.NObject.NFlyweight;
using UnityEngine;

namespace NGameObject.NObject.NField.NDamageFont
{
    public class FontPool
    {
        private Transform _parent;
        private Queue<EzPackedSprite> _queueSprite;
        private NBase.NObject.Resource.GameObject _resource;
        private int _limitSize;

        public FontPool(Transform parent, string path, int size)
        {
            var go = new GameObject("DamageFontPool");
            go.transform.parent = parent;

            _queueSprite = new Queue<EzPackedSprite>(size);

            _parent = go.transform;

            var asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);
            _resource = NBase.NProcess.NPerform.Resource.AsyncLoadReadOnlyGameObject(asset, null, null, null, 1000u);

            _limitSize = size;
        }

        public void Enqueue(EzPackedSprite font)
        {
            // The test is strictly greater, so with size 10 a returned sprite is still accepted
            // while the queue holds 10, letting it reach 11.
            if (_queueSprite.Count > _limitSize)
            {
                Object.Destroy(font.gameObject);
                return;
            }

            font.gameObject.SetActive(false);
            font.transform.parent = _parent;
            font.transform.localPosition = Vector3.zero;
            _queueSprite.Enqueue(font);
        }

        public EzPackedSprite Dequeue()
        {
            // Returns null while the prefab is not loaded yet; AddSprite ignores a null sprite.
            if (_resource.UnityObject == null)
            {
                return null;
            }
          
            // A fresh instance is parented under the pool object and returned at once; it enters
            // the queue only when it is enqueued later.
            if (_queueSprite.Count == 0)
            {   
                // info effect prefab을 정해서 pool에 넣어두고, 
                var go = (GameObject) Object.Instantiate(_resource.Value);
               
                var sprite = go.GetComponent<EzPackedSprite>();
                sprite.name = "PackedSprite";
                sprite.transform.parent = _parent;
                return sprite;
            }

            // A queued sprite is reactivated before use, since Enqueue left it inactive at the
            // pool origin.
            var ezPackedSprite = _queueSprite.Dequeue();
            ezPackedSprite.gameObject.SetActive(true);
            return ezPackedSprite;
        }
    }
}
