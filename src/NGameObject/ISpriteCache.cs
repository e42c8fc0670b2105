/*
 * Sprite cache contract for procedural HUDs: Execute receives a prefab GameObject, Get looks up a
 * Sprite either by name or by frame index plus animation name, GetSharedMaterial returns a
 * Material, and Clear resets the cache.
 */
using UnityEngine;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NHud
            {
                namespace NProceduralHud
                {
                    public interface ISpriteCache
                    {
                        void Execute(GameObject prefab);

                        Material GetSharedMaterial();
                        Sprite Get(string spriteName);
                        Sprite Get(int frameIndex, string animName);

                        void Clear();
                    }
                }
            }
        }
    }
}
