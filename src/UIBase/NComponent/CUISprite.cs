/*
 * Wraps a UISprite with small setters for atlas, sprite name, size and alpha, each skipping the
 * work when the requested value is already set. Unity's Awake, OnEnable and OnDestroy are
 * forwarded to protected virtual hooks, so subclasses extend the lifecycle by overriding the hooks
 * instead of the Unity methods. Clear and SetDefault switch the sprite to a fixed name or to the
 * inspector-set Default.
 */
namespace UIBase.NComponent
{
    using UnityEngine;

    public class CUISprite : IComponent
    {
        #region Field

        /// <summary>
        /// Name that Clear switches the sprite to.
        /// </summary>
        protected string _baseSprite = "blank64";

        #endregion

        #region Field

        /// <summary>
        /// Sprite name applied by SetDefault, set in the inspector or by code.
        /// </summary>
        public string Default;

        public UISprite Sprite;

        #endregion

        #region UnityMethod

        public void Awake()
        {
            onAwake();
        }

        public void OnEnable()
        {
            onEnable();
        }

        public void OnDestroy()
        {
            onDestroy();
        }

        #endregion

        protected virtual void onAwake()
        {
            if (null == Sprite)
            {
                return;
            }

            UIDebuger.NullBreak(Sprite, gameObject + " | Sprite" + ReferenceCollection.Debug.NULL_OBJECT);
        }

        protected virtual void onEnable()
        {

        }

        protected virtual void onDestroy()
        {

        }

        public virtual void SetAtlas( UIAtlas atlas )
        {
            // Skips the assignment when the sprite already uses this atlas.
            if ( Sprite.atlas == atlas )
            {
                return;
            }

            Sprite.atlas = atlas;
        }

        public virtual void SetSprite( string name, bool isMakePixelPerfect = false)
        {
            // When the name is unchanged, the pixel-perfect resize is skipped too, even if
            // requested.
            if ( Sprite.spriteName == name )
            {
                return;
            }

            Sprite.spriteName = name;
            
            if (!isMakePixelPerfect)
            {
                return;
            }

            Sprite.MakePixelPerfect();
        }

        /// <summary>
        /// Resizes to the sprite's native size and then scales it: a 32 x 16 sprite with ratio 2
        /// becomes 64 x 32. If the name is unchanged, no resize happens.
        /// </summary>
        public virtual void SetSpriteCustomSize(string name, int ratio = 1)
        {
            if (Sprite.spriteName == name)
            {
                return;
            }

            Sprite.spriteName = name;

            Sprite.MakePixelPerfect();

            int width = Sprite.width * ratio;
            int height = Sprite.height * ratio;

            Sprite.SetDimensions(width, height);
        }

        public void SetAlpha( float alpha )
        {
            // Color is a value type, so the alpha is changed on a copy that is then assigned back.
            var color = this.Sprite.color;
            color.a = alpha;
            this.Sprite.color = color;
        }

        public void Clear()
        {
            Sprite.spriteName = _baseSprite;
        }

        public void SetDefault()
        {
            Sprite.spriteName = Default;
        }
    }
}
