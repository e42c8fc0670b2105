/*
 * Caches one FontObjectComponent per combination of skin code, seat flag, Unity layer and
 * render-queue offset, and creates and registers a new one on a miss. A second dictionary maps
 * each component back to its key so Release can remove both entries. When the scene is hidden,
 * both maps are replaced with empty ones.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NDamageFont2
{
    public class FontPool
    {
        private Transform _parent;
        private Dictionary<int, FontObjectComponent> hashTree;
        private Dictionary<FontObjectComponent, int> fontTree;

        public FontPool(Transform parent)
        {
            NBase.NObject.Fader.onSceneHidden += OnSceneHidden;
            var go = new GameObject("DamageFontPool2");
            go.transform.parent = parent;
            hashTree = new Dictionary<int, FontObjectComponent>();
            fontTree = new Dictionary<FontObjectComponent, int>();
            _parent = go.transform;
        }

        void OnSceneHidden()
        {
            // Components created before this are no longer found by Capture, and Release ignores
            // them.
            hashTree = new Dictionary<int, FontObjectComponent>();
            fontTree = new Dictionary<FontObjectComponent, int>();
        }

        public FontObjectComponent Capture(ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight skinFlyweight,
            bool isSeatedUser, int unityLayer,
            UIWidget renderQueueObserverTarget, int renderQueueOffset) {
            // A null skin is logged and gives a null result.
            if (skinFlyweight == null) {
                Debug.Log("skinFlyweight is null");
                return null;
            }

            // The key combines the hashes of skin, seat, layer and render-queue offset in order.
            int key;
            // unchecked lets the multiplications wrap on overflow. Combinations that hash to the
            // same key share the component made for the first of them.
            unchecked {
                key = skinFlyweight.Code.Value.GetHashCode();
                key = (key * 397) ^ isSeatedUser.GetHashCode();
                key = (key * 397) ^ unityLayer.GetHashCode();
                key = (key * 397) ^ renderQueueOffset.GetHashCode();
            }
            FontObjectComponent fontObj = null;
            // renderQueueObserverTarget is not part of the key, so a cached component keeps the
            // target it was created with.
            if (hashTree.TryGetValue(key, out fontObj)) {
                return fontObj;
            }

            // The new game object is named after the skin code; the constructor reparents it.
            fontObj = new FontObjectComponent(skinFlyweight, isSeatedUser, 
                new GameObject(skinFlyweight.Code.Value), unityLayer,
                renderQueueObserverTarget, renderQueueOffset);
            hashTree.Add(key, fontObj);
            fontTree.Add(fontObj, key);

            var field = Static.Instance.Field;
            // Only newly created components are passed to AddFont2; cache hits are not passed
            // again.
            field.EffectManager.AddFont2(fontObj);

            return fontObj;
        }

        public void Release(FontObjectComponent damageObj) {
            int key;
            // Components not in the map are ignored, so releasing twice does nothing the second
            // time.
            if (fontTree.TryGetValue(damageObj, out key) == false) {
                return;
            }

            fontTree.Remove(damageObj);
            hashTree.Remove(key);
            if (null != damageObj.gameObject) {
                UnityEngine.Object.Destroy(damageObj.gameObject);
            }
        }
    }
}
