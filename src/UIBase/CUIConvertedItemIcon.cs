// for backward compatibility.

using UnityEngine;

namespace UIBase
{
	namespace NComponent
	{
        [System.Obsolete("CUIItemIcon을 사용하세요.")]
		public class CUIConvertedItemIcon : CUIItemIcon
		{
			UISprite uiSprite;
			public bool slicedSizeKeep = false;

            private static string exception1 = "inven_item_lv_";
            private static string exception2 = "item_color_box";
            
            /// <summary>
            /// When another CUIItemIcon on this object or its parent already drives the same
            /// texture, this component removes itself. Otherwise it needs a UISprite: it takes the
            /// sprite's name as the icon name, hides the sprite, and shows a UITexture (added if
            /// missing) in its place.
            /// </summary>
            protected override void onAwake()
            {
                if( hasBaseClass( gameObject ) )
                {
                    uiTexture = null;
                    DestroyImmediate(this);
                    return;
                }

                uiSprite = gameObject.GetComponent<UISprite>();
                if ( null == uiSprite )
                {
                    DestroyImmediate(this);
                    return;
                }

                uiTexture = gameObject.GetComponent<UITexture>();
                if( null == uiTexture )
                {
                    uiTexture = gameObject.AddComponent<UITexture>();
                }
                    
                // Renaming the sprite later reloads the icon through OnSpriteChanged.
                uiSprite.spriteNameChanged = OnSpriteChanged;
				uiSprite.enabled = false;

                iconName = uiSprite.spriteName;
                load();
            }

            protected override void onEnable()
            {
            }

            protected override void onDestroy()
            {
                unload();
            }

            /// <summary>
            /// Copies the sprite's color every frame, so tint changes made on the hidden sprite
            /// still show on the texture.
            /// </summary>
            protected override void onUpdate()
            {
                uiTexture.color = uiSprite.color;
            }

			private void OnSpriteChanged( string prev, string cur )
			{
                if( null == uiSprite ) return;

                if( prev == cur ) return;

				iconName = cur;
				load();
			}

            /// <summary>
            /// The texture takes the sprite's type, depth and color. A Sliced sprite keeps slicing,
            /// border and exact size only when slicedSizeKeep is set or its name contains one of
            /// the two name fragments. Any other Sliced sprite becomes Simple.
            /// </summary>
            public override void onTextureLoaded(Texture2D texture)
            {
				uiTexture.mainTexture = texture;
                uiTexture.enabled = true;

				uiTexture.type = uiSprite.type;
				uiTexture.depth = uiSprite.depth;
				uiTexture.color = uiSprite.color;

				if( uiTexture.type == UIBasicSprite.Type.Sliced )
				{
					if( false == slicedSizeKeep 
					   && false == uiSprite.spriteName.Contains( exception1 )
					   && false == uiSprite.spriteName.Contains( exception2 ) )
					{
						uiTexture.type = UIBasicSprite.Type.Simple;
					}
					else
					{
						uiTexture.border = uiSprite.border;
						uiTexture.SetDimensions( uiSprite.width, uiSprite.height );

						return;
					}
				}



				// The image is drawn at twice its native size. For example, a 40x40 texture
				// becomes 80x80.
				uiTexture.MakePixelPerfect();

				int width = uiTexture.width * 2;
				int height = uiTexture.height * 2;
				uiTexture.SetDimensions( width, height );
				
				// testMode picks the filtering. Bilinear smooths, Blur uses point filtering plus a
				// blurred copy at the doubled size, and everything else is forced to Point.
				if( testMode == TestMode.Bilinear )
				{
					texture.filterMode = FilterMode.Bilinear;
				}
				else if( testMode == TestMode.Blur )
				{
					texture.filterMode = FilterMode.Point;
					createBlurTexture( texture, width, height );
				}
				else if ( texture.filterMode != FilterMode.Point )
				{
					texture.filterMode = FilterMode.Point;
				}
            }
            
            private bool hasBaseClass( GameObject go )
            {
                // 자식 오브젝트가 선택되어 연결된 경우 true를 반환한다.
                CUIItemIcon cuiItemIcon = go.GetComponent< CUIItemIcon >();
                if( null != cuiItemIcon
                   && this != cuiItemIcon
                   && cuiItemIcon.uiTexture == uiTexture )
                {
                    return true;
                }
                
                // 자식이 경로를 타고 선택되어 연결된 경우 true를 반환한다.
                Transform parent = go.transform.parent;
                if( null != parent )
                {
                    cuiItemIcon = parent.gameObject.GetComponent< CUIItemIcon >();
                    if( null != cuiItemIcon
                       && cuiItemIcon.uiTexture == uiTexture)
                    {
                        return true;
                    }
                }

                return false;
            }
		}
	}
}
