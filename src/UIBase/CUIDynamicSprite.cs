/*
 * Shows a UISprite whose sprites come from a CUIDynamicAtlas. On a name change, OnSpriteChanged
 * swaps the sprite's atlas for the shared instance, releases the previous icon and requests the
 * new one. The sprite stays disabled until OnAtlasUpdated reapplies the name, enables it and
 * applies the pixel-perfect and scale options. Destroying the component releases both the icon and
 * the atlas capture.
 */
using UnityEngine;

namespace UIBase
{
    namespace NComponent
    {
        public class CUIDynamicSprite : CUISprite
        {
            [HideInInspector]
            public bool pixelPerfect = false;

            [HideInInspector]
            public int scale = 0;

            [HideInInspector]
            public bool enableCallback = false;

            protected override void onAwake()
            {}

            protected override void onEnable()
            {
                if( null == Sprite ) Sprite = gameObject.GetComponent< UISprite >();

                if( null == Sprite ) return;

                // Without enableCallback, only the name present at enable time is requested, and
                // later renames are not followed.
                if( enableCallback ) Sprite.spriteNameChanged = OnSpriteChanged;

                // An empty previous name makes RemoveIcon do nothing, so only the current name is
                // requested.
                OnSpriteChanged( string.Empty, Sprite.spriteName );
            }

            protected override void onDestroy()
            {
                if( null == Sprite || null == Sprite.atlas ) return;

                CUIDynamicAtlas dynamicAtlas = Sprite.atlas.gameObject.GetComponent< CUIDynamicAtlas >();
                dynamicAtlas.RemoveIcon( Sprite.spriteName );
                CUIDynamicAtlas.ReleaseInstance( Sprite.atlas, this );
            }

            /// <summary>
            /// Releases the capture on the old atlas before switching, then requests the current
            /// name from the new one.
            /// </summary>
            public override void SetAtlas( UIAtlas atlas )
            {
                // Sprite.atlas may be null here when no atlas has been assigned yet.
                if( null != Sprite.atlas && Sprite.atlas.Equals( atlas ) ) return;

                if( null != Sprite.atlas ) CUIDynamicAtlas.ReleaseInstance( Sprite.atlas, this );
                Sprite.atlas = atlas;

                OnSpriteChanged( string.Empty, Sprite.spriteName );
            }

            public override void SetSprite( string name, bool isMakePixelPerfect = false )
            {
                if( Sprite.spriteName == name ) return;

                pixelPerfect = isMakePixelPerfect;
                scale = 0;

                Sprite.spriteName = name;
            }

            public override void SetSpriteCustomSize( string name, int ratio )
            {
                if( Sprite.spriteName == name ) return;

                pixelPerfect = true;
                scale = ratio;

                Sprite.spriteName = name;
            }

            void OnAtlasUpdated( string name )
            {
                if( null == Sprite ) return;

                // The handler is unhooked so the two name assignments below do not re-enter
                // OnSpriteChanged. Clearing the name first makes the same name get assigned again
                // after the icon reaches the atlas.
                Sprite.spriteNameChanged = null;
                Sprite.spriteName = string.Empty;

                Sprite.spriteName = name;
                Sprite.enabled = true;

                Sprite.spriteNameChanged = OnSpriteChanged;

                if( pixelPerfect ) Sprite.MakePixelPerfect();

                // Multiplies the size after any pixel-perfect step. For example, scale 2 turns a
                // 32x32 sprite into 64x64.
                if( 0 != scale )
                {
                    int width = Sprite.width * scale;
                    int height = Sprite.height * scale;
                    Sprite.SetDimensions( width, height );
                }
            }
            
            void OnSpriteChanged( string prev, string cur )
            {
                if( null == Sprite ) return;

                if( prev == cur ) return;

                Sprite.enabled = false;

                if( null == Sprite.atlas ) return;

                UIAtlas atlasInstance = CUIDynamicAtlas.CaptureInstance( Sprite.atlas, this );
                if( null == atlasInstance ) return;

                Sprite.atlas = atlasInstance;

                CUIDynamicAtlas dynamicAtlas = atlasInstance.gameObject.GetComponent< CUIDynamicAtlas >();

                dynamicAtlas.RemoveIcon( prev );
                dynamicAtlas.AddIcon( cur, OnAtlasUpdated );
            }

            /// <summary>
            /// Pixel-perfect size doubled with callbacks on, matching the doubled size that
            /// CUIConvertedItemIcon gives its icons.
            /// </summary>
            public void SetAsConvertedSprite()
            {
                pixelPerfect = true;
                scale = 2;
                enableCallback = true;
            }
        }
    }
}
