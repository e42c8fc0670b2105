/*
 * Packs item icons loaded at runtime into one texture split into a grid of IconSize cells,
 * exposing each loaded icon as a sprite of a UIAtlas. The static half shares one atlas instance
 * per sprite material name among the CUIDynamicSprite users and destroys it when the last user
 * releases it. Each cell's IconInfo sits in exactly one of idleIcons, pendingIcons or activeIcons,
 * keyed by icon name or by a placeholder name. AddIcon reuses an active, pending or idle entry of
 * the same name, or else takes the oldest idle cell and loads into it. RemoveIcon drops references
 * and sends a cell back to idle at zero, where its pixels stay reusable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Texture = NBase.NObject.Resource.Texture;
using Asset = NBase.NObject.NFlyweight.Asset;
using NResource = NBase.NProcess.NPerform.Resource;

using NBase.NObject;

using NBase;
using NBase.NProcess.NPerform;

namespace UIBase
{
    namespace NComponent
    {
        public class CUIDynamicAtlas : IComponent
        {
            /// <summary>
            /// Prefix of every icon asset key. onLoadSuccess strips it from the loaded resource's
            /// name to find the pending entry.
            /// </summary>
            private static string sourceTexturePath = "DynamicTexture/ItemIcon/";

            private class AtlasInfo
            {
                public UIAtlas instance;
                public HashSet< CUIDynamicSprite > sprites = new HashSet< CUIDynamicSprite >();
            }
            /// <summary>
            /// Keyed by the prefab's sprite material name. Instantiate clones the whole atlas
            /// object, so each material name gets its own atlas instance with its own cells.
            /// </summary>
            private static Dictionary< string, AtlasInfo > atlasInstances = new Dictionary< string, AtlasInfo >();

            public static UIAtlas CaptureInstance( UIAtlas atlasPrefab, CUIDynamicSprite sprite )
            {
                if( null == atlasPrefab || null == atlasPrefab.spriteMaterial ) return null;

                AtlasInfo atlasInfo = null;
                if( false == atlasInstances.TryGetValue( atlasPrefab.spriteMaterial.name, out atlasInfo ) )
                {
                    GameObject newInstanceGo = UnityEngine.Object.Instantiate( atlasPrefab.gameObject ) as GameObject;
                
                    atlasInfo = new AtlasInfo();
                    
                    atlasInfo.instance = newInstanceGo.GetComponent< UIAtlas >();
                    atlasInstances.Add( atlasPrefab.spriteMaterial.name, atlasInfo );
                }

                if( false == atlasInfo.sprites.Contains( sprite ) )
                {
                    atlasInfo.sprites.Add( sprite );
                }

                return atlasInfo.instance;
            }

            /// <summary>
            /// Removes the sprite from the instance's user set, and destroys the instance and its
            /// map entry once no users remain. Unknown atlases or sprites are ignored.
            /// </summary>
            public static void ReleaseInstance( UIAtlas atlasInstance, CUIDynamicSprite sprite )
            {
                if( null == atlasInstance || null == atlasInstance.spriteMaterial ) return;

                AtlasInfo atlasInfo = null;
                if( false == atlasInstances.TryGetValue( atlasInstance.spriteMaterial.name, out atlasInfo ) ) return;
                if( false == atlasInfo.sprites.Contains( sprite ) ) return;

                atlasInfo.sprites.Remove( sprite );

                if( 0 < atlasInfo.sprites.Count ) return;

                UnityEngine.Object.DestroyImmediate( atlasInfo.instance.gameObject );
                atlasInstances.Remove( atlasInstance.spriteMaterial.name );
            }

            public UIAtlas uiAtlas;

            public int AtlasSize = 512;
            public int IconSize = 32;

            // Contain ids
            private Queue< string > idleQueue;

            private Dictionary< string, IconInfo > idleIcons;
            private Dictionary< string, IconInfo > activeIcons;
            private Dictionary< string, IconInfo > pendingIcons;

            // Current Atlas texture
            private Texture2D texture;

            class IconInfo
            {
                /// <summary>
                /// Bottom-left corner of this cell in texture pixels, which is the origin that
                /// SetPixels uses.
                /// </summary>
                public int textureX, textureY;
                public int refCount;
                public UISpriteData data;

                private Texture resource;
                /// <summary>
                /// Callbacks waiting for the icon to load. Notify runs and drops them, and
                /// ClearCallbacks drops them when the cell goes idle.
                /// </summary>
                private List< Action< string > > callbacks;

                public void AddCallback( Action< string > callback )
                {
                    if( null == callbacks )
                    {
                        callbacks = new List< Action< string > >();
                    }

                    callbacks.Add( callback );
                }

                public void Notify( string name )
                {
                    if( null == callbacks ) return;

                    for( int i = 0; i < callbacks.Count; i++ )
                    {
                        callbacks[ i ]( name );
                    }

                    callbacks.Clear();
                    callbacks = null;
                }

                public void ClearCallbacks()
                {
                    if( null != callbacks ) callbacks.Clear();
                    callbacks = null;
                }

                public void SetSourceTextureResource( Texture res )
                {
                    UnloadSourceTextureResource();
                    resource = res;
                }

                public void UnloadSourceTextureResource()
                {
                    if( null == resource ) return;

                    NResource.Unload( resource );
                    resource = null;
                }
            }
            
            void Awake()
            {
                idleQueue = new Queue< string >();

                idleIcons = new Dictionary< string, IconInfo >();
                activeIcons = new Dictionary< string, IconInfo >();
                pendingIcons = new Dictionary< string, IconInfo >();

                // With the defaults, 512 / 32 = 16, giving 16x16 = 256 cells. Each cell starts
                // idle under a placeholder name built from its corner, such as "#name#0x32".
                int count = AtlasSize / IconSize;

                string duplicatedNameFormat = "#name#{0}x{1}";

                for( int x = 0; x < count; x++ )
                {
                    for( int y = 0; y < count; y++ )
                    {
                        IconInfo iconInfo = new IconInfo();
                        iconInfo.textureX = IconSize * x;
                        iconInfo.textureY = IconSize * y;

                        string name = string.Format( duplicatedNameFormat, iconInfo.textureX, iconInfo.textureY );

                        moveToIdle( name, iconInfo );
                    }
                }
                
                if( null == uiAtlas ) uiAtlas = gameObject.GetComponent< UIAtlas >();

                texture = new Texture2D( AtlasSize, AtlasSize, TextureFormat.ARGB32, false );
                texture.filterMode = FilterMode.Point;

                // The new blank texture becomes the atlas material's texture, and the sprite list
                // starts empty. Sprites are added only as icons are loaded or reused.
                uiAtlas.spriteMaterial.mainTexture = texture;
                uiAtlas.spriteList.Clear();
            }

            void OnDestroy()
            {
                uiAtlas = null;
                
                if( null != texture )
                    UnityEngine.Object.Destroy( texture );

                foreach( KeyValuePair< string, IconInfo > icon in idleIcons )
                {
                    icon.Value.UnloadSourceTextureResource();
                }

                foreach( KeyValuePair< string, IconInfo > icon in activeIcons )
                {
                    icon.Value.UnloadSourceTextureResource();
                }

                foreach( KeyValuePair< string, IconInfo > icon in pendingIcons )
                {
                    icon.Value.UnloadSourceTextureResource();
                }

                idleIcons.Clear();
                activeIcons.Clear();
                pendingIcons.Clear();
                idleQueue.Clear();
            }

            public void AddIcon( string name, Action< string > callback )
            {
                if( string.IsNullOrEmpty( name ) )
                {
                    return;
                }

                IconInfo iconInfo;

                // An icon already in the atlas gets another reference, and the caller is notified
                // at once.
                if( activeIcons.TryGetValue( name, out iconInfo ) )
                {
                    iconInfo.refCount++;
                    iconInfo.AddCallback( callback );

                    callback( name );

                    return;
                }

                // A load is already under way, so the caller only waits for Notify.
                if( pendingIcons.TryGetValue( name, out iconInfo ) )
                {
                    iconInfo.refCount++;
                    iconInfo.AddCallback( callback );
                    return;
                }

                // An idle cell still under this icon's name still holds its pixels, so it is
                // re-listed and activated without loading.
                if( idleIcons.TryGetValue( name, out iconInfo ) )
                {
                    uiAtlas.spriteList.Add( iconInfo.data );

                    iconInfo.refCount = 1;
                    iconInfo.AddCallback( callback );

                    callback( name );

                    moveToActive( name, iconInfo );
                    return;
                }

                // When no idle cell is left, the request is dropped and the callback is never
                // called.
                if ( 0 == idleIcons.Count || 0 == idleQueue.Count )
                {
                    return;
                }

                iconInfo = PopOldestIdle();

                if( null == iconInfo )
                {
                    return;
                }

                iconInfo.refCount = 1;
                iconInfo.AddCallback( callback );
                
                // The cell goes into pending under the requested name, which is what onLoadSuccess
                // looks up.
                moveToPending( name, iconInfo );

				Asset Asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( sourceTexturePath + name, false );
                iconInfo.SetSourceTextureResource( NResource.AsyncLoadTexture( Asset, null, onLoadSuccess, null, 1000 ) );
            }

            public void RemoveIcon( string name )
            {
                if( string.IsNullOrEmpty( name ) ) return;

                removeFromActive( name );
                removeFromPending( name );
            }

            private void onLoadSuccess( Texture resource )
            {
                string realName = resource.Name.Replace( sourceTexturePath, string.Empty );

                IconInfo iconInfo;
                // The icon was removed while loading, so the result is unloaded and discarded.
                if( false == pendingIcons.TryGetValue( realName, out iconInfo ) )
                {
                    NResource.Unload( resource );
                    return;
                }

                int x = iconInfo.textureX;
                int y = iconInfo.textureY;

				Texture2D CopyMe = resource.Value;
                Color[] colors = CopyMe.GetPixels();

                // Copies the loaded pixels into the cell, starting at its bottom-left corner, and
                // uploads the change with Apply.
                texture.SetPixels( x, y, CopyMe.width, CopyMe.height, colors );
                texture.Apply();

                // Create the sprite for the atlas
                if( null == iconInfo.data )
                    iconInfo.data = new UISpriteData();

                iconInfo.data.name = realName;
                // The sprite rect is measured from the top, and the expression simplifies to
                // AtlasSize - y - height. For example, with 512, cell y 64 and a 32-pixel-high
                // icon, rectY is 416. A 24-pixel-high icon gives 424, so the icon sits at the
                // cell's bottom.
                int rectY = AtlasSize - y - IconSize + ( IconSize - CopyMe.height );
                iconInfo.data.SetRect( x, rectY, CopyMe.width, CopyMe.height ); 

                uiAtlas.spriteList.Add( iconInfo.data );

                iconInfo.Notify( realName );

                moveToActive( realName, iconInfo );
                // The source texture is unloaded only after its pixels are copied, since the atlas
                // texture now holds them.
                iconInfo.UnloadSourceTextureResource();
            }

            private IconInfo PopOldestIdle()
            {
                string name = idleQueue.Dequeue();

                IconInfo iconInfo = null;
                // Stale or duplicate names in the queue are skipped. If the queue runs out first,
                // iconInfo is null, the Remove does nothing, and the caller gets null.
                while( false == idleIcons.TryGetValue( name, out iconInfo ) )
                {
                    if( 0 == idleQueue.Count ) break;

                    name = idleQueue.Dequeue();
                }

                idleIcons.Remove( name );
                return iconInfo;
            }

            /// <summary>
            /// The dictionary Add needs the name to be absent from idleIcons. The other two maps
            /// are cleared of it here.
            /// </summary>
            private void moveToIdle( string name, IconInfo info )
            {
                if( activeIcons.ContainsKey( name ) )
                {
                    activeIcons.Remove( name );
                }

                if( pendingIcons.ContainsKey( name ) )
                {
                    pendingIcons.Remove( name );
                }

                info.ClearCallbacks();
                idleIcons.Add( name, info );
                idleQueue.Enqueue( name );
            }

            private void moveToPending( string name, IconInfo info )
            {
                if( activeIcons.ContainsKey( name ) )
                {
                    activeIcons.Remove( name );
                }

                if( idleIcons.ContainsKey( name ) )
                {
                    idleIcons.Remove( name );
                }

                pendingIcons.Add( name, info );
            }

            private void moveToActive( string name, IconInfo info )
            {
                if( pendingIcons.ContainsKey( name ) )
                {
                    pendingIcons.Remove( name );
                }

                if( idleIcons.ContainsKey( name ) )
                {
                    idleIcons.Remove( name );
                }

                activeIcons.Add( name, info );
            }
            
            private void removeFromPending( string name )
            {
                IconInfo iconInfo;

                if( false == pendingIcons.TryGetValue( name, out iconInfo ) ) return;

                iconInfo.refCount--;

                if( 0 < iconInfo.refCount ) return;

                iconInfo.UnloadSourceTextureResource();
                pendingIcons.Remove( name );
                // The cell's pixels were never written, so it goes back to idle under its
                // placeholder name rather than the icon name.
                moveToIdle( string.Format( "#name#{0}x{1}", iconInfo.textureX, iconInfo.textureY ), iconInfo );
            }

            private void removeFromActive( string name )
            {
                IconInfo iconInfo;

                if( false == activeIcons.TryGetValue( name, out iconInfo ) ) return;

                iconInfo.refCount--;

                if( 0 < iconInfo.refCount ) return;

                iconInfo.UnloadSourceTextureResource();
                // The cell stays idle under the icon's own name with its pixels intact, so a later
                // AddIcon of that name can bring it back without loading.
                moveToIdle( name, iconInfo );

                int count = uiAtlas.spriteList.Count;

                int index = -1;

                // The loop finds the last sprite entry with this name, and only that entry is
                // removed from the atlas list.
                for( int i = 0; i < count; i++ )
                {
                    if( uiAtlas.spriteList[ i ].name == name )
                    {
                        index = i;
                    }
                }

                if( index < 0 ) return;

                uiAtlas.spriteList.RemoveAt( index );
            }
        }
    }
}
