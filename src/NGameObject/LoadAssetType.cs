/*
 * Kind of asset to load: GameObject is 0 and Texture is 1.
 */
namespace NGameObject
{
    namespace NResource
    {
        public enum LoadAssetType
        {
            GameObject = 0,
            Texture = 1,
        }
    }
}
