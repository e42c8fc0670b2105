/*
 * Loads a texture asynchronously by asset path and shows it on a UITexture. The previous resource
 * is unloaded before each new load and when the component is destroyed. The UITexture is looked up
 * on this object at load time when none is assigned.
 */
using UnityEngine;

using Resource = NBase.NObject.Resource.Texture;
using NResource = NBase.NProcess.NPerform.Resource;

using NBase.NProcess;
using NBase.NObject;
using NBase.NObject.NFlyweight;

namespace UIBase
{
    namespace NComponent
    {
        public class CUIDynamicTexture : IComponent
        {
            public UITexture uiTexture;

            private Resource resource { get; set; }

            bool makePixelPerfect { get; set; }

            void OnDestroy()
            {
                unload();
            }

            public void SetTexture( string path, bool isMakePixelPerfect = true )
            {
                unload();

                NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( path, false );
                resource = NResource.AsyncLoadTexture( asset, null, onLoadSuccess, null, 200 );
                makePixelPerfect = isMakePixelPerfect;
            }

            /// <summary>
            /// The parameter shadows the resource property. A missing UITexture is logged and the
            /// texture is not shown.
            /// </summary>
            private void onLoadSuccess( Resource resource )
            {
                Texture2D texture = resource.Value;

                if( null == uiTexture ) uiTexture = gameObject.GetComponent< UITexture >();

                if( null == uiTexture )
                {
                    Debug.LogError( "Cannot find UITexture: " + gameObject.name );
                    return;
                }

                uiTexture.mainTexture = texture;
            }

            private void unload()
            {
                if( null == resource ) return;

                if( null != uiTexture )
                {
                    // The texture is detached before the resource is unloaded, so the UITexture is
                    // not left holding it.
                    uiTexture.mainTexture = null;
                }

                NResource.Unload( resource );
                resource = null;
            }
        }
    }
}
