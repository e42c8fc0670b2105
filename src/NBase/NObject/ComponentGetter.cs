/*
 * Caches GetComponent results per GameObject and component type, holding them through weak
 * references so the cache does not keep components alive. Dead or missing cache entries fall back
 * to GetComponent, and only non-null results are stored. Scene and loading events empty the pool.
 * GetInParent applies the same lookup to a GameObject and then its ancestors, skipping inactive
 * ones.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using UnityEngine;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NBase.NObject
{
    /*
     * コンポーネント取得
     */
    public static class ComponentGetter<T> where T : UnityEngine.Component
    {
        // キャッシュプール
        private static Dictionary<Int64, WeakReference> pool = new Dictionary<Int64, WeakReference>(32);


        /// <summary>
        /// Runs once for each closed T, so each component type subscribes its own clear handlers to
        /// the scene and loading events.
        /// </summary>
        static ComponentGetter()
        {
            Fader.onSceneHidden += ClearHeavy;  // scene遷移時にメモリクリア
            LoadingIndicator.onUnload += ClearLight;    // ローディング開始時に一部のクリアを行う
        }
        /// <summary>
        /// Empties the existing dictionary but keeps its allocated capacity.
        /// </summary>
        public static void ClearLight()
        {
            pool.Clear();
        }
        /// <summary>
        /// Swaps in a new dictionary with capacity 32, so the old, possibly grown one can be
        /// collected.
        /// </summary>
        public static void ClearHeavy()
        {
            // 使ったメモリを開放する
            pool = new Dictionary<Int64, WeakReference>(32);
        }

        /*
         * オーバーロード
         */
        public static T Get(Transform tx)
        {
            if (null == tx)
            {
                return null;
            }
            return Get(tx.gameObject);
        }
        
        public static T Get(GameObject go)
        {

            if (null == go)
            {
                return null;
            }

            // キャッシュから探す
            WeakReference value = null;
            // The key is the instance ID plus the type hash. Because the pool is already per T,
            // the pair identifies one GameObject for this type.
            Int64 key = go.GetInstanceID() + typeof(T).GetHashCode();

            if (pool.TryGetValue(key, out value))
            {
                // The target may have been collected. In that case the code falls through, calls
                // GetComponent again and overwrites the entry.
                T cached = value.Target as T;
                if (null != cached)
                {   
                    return cached;
                }
            }

            // キャッシュに無ければAPI取得
            T result = go.GetComponent<T>();
            // A missing component is not cached, so repeated misses call GetComponent every time.
            if (null == result)
            {
                return null;
            }
            // キャッシュに追加
            pool[key] = new WeakReference(result);
            return result;

        }
        public static T GetInParent(Transform tx)
        {
            if (null == tx)
            {
                return null;
            }
            return GetInParent(tx.gameObject);
        }
        public static T GetInParent(GameObject go)
        {
            if (go == null)
            {
                return null;
            }
            T target = null;
            
            if (go.activeInHierarchy)
            {
                target = Get(go);
            }

            if (target == null)
            {
                // Walks upward until a component is found or the root is passed. Inactive objects
                // are skipped, but their ancestors are still searched.
                for (var parent = go.transform.parent; parent != null && target == null; parent = parent.parent)
                {
                    if (parent.gameObject.activeInHierarchy)
                    {
                        target = Get(parent.gameObject);
                    }
                }
            }

            return target;
        }
    }
}
