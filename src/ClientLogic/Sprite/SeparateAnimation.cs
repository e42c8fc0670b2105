/*
 * Treats several child EzPackedSprite objects as one animated sprite. A map from each animation
 * name to the sprite that owns it is built once, on Start or on the first GetAnim call. PlayAnim
 * hides every mapped sprite, activates the owner of the requested animation and plays it there,
 * while SetAlpha applies one alpha to all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Swift.Infra;

namespace ClientLogic.Sprite
{
    public class SeparateAnimation : MonoBehaviour
    {
        Dictionary<string, EzPackedSprite> tree = new Dictionary<string, EzPackedSprite>();
        public EzPackedSprite ActivedSprite { get; set; }

        private bool loadAnim { get; set; }

        //==================================================
        // Status Logic
        //==================================================
        void Start()
        {
            if (false == loadAnim)
                LoadAnim();
        }

        //==================================================
        // Private Logic
        //==================================================
        void LoadAnim()
        {
            // This is set before any early return, so the scan runs at most once even if it finds
            // nothing.
            loadAnim = true;

            if (null == gameObject)
                return;

            // The parameterless GetComponentsInChildren skips inactive objects, so only sprites
            // that are active at load time get mapped.
            EzPackedSprite[] sprites = gameObject.transform.GetComponentsInChildren<EzPackedSprite>();
            if (null == sprites)
                return;
            for (int spriteIndex = 0; spriteIndex < sprites.Length; spriteIndex++)
            {
                EzPackedSprite sprite = sprites[spriteIndex];
                
                if (       null == sprite.animations
                        || 0 == sprite.animations.Length)
                    continue;

                for (int animIndex = 0; animIndex < sprite.animations.Length; animIndex++)
                {
                    EzUVAnimation anim = sprite.animations[animIndex];
                    
                    // A name that is already mapped makes Dictionary.Add throw; the first sprite
                    // keeps the name and the clash is logged.
                    try
                    {
                        tree.Add(anim.name, sprite);
                    }
                    catch (Exception e)
                    {
                        Trace.Breadcrumb("Wrong anim. " + anim.name + " at " + gameObject.name);
                        Trace.Exception(e);
                    }
                }
            }
        }

        public void SetAlpha(float alpha)
        {
            Dictionary<string, EzPackedSprite>.Enumerator iter = tree.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<string, EzPackedSprite> kv = iter.Current;

                // A sprite that owns several animations appears once per name and receives the
                // same alpha each time.
                Color color = kv.Value.color;
                color.a = alpha;
                kv.Value.SetColor(color);
            }
        }

        public EzUVAnimation GetAnim(string name)
        {
            if (false == loadAnim)
                LoadAnim();

            if (false == tree.ContainsKey(name))
                return null;

            return tree[name].GetAnim(name);
        }

        /// <summary>
        /// This method does not trigger loading, so until Start or GetAnim has run the map is empty
        /// and the call does nothing.
        /// </summary>
        public void PlayAnim(string anim, int index = 0)
        {
            if (false == tree.ContainsKey(anim))
                return;

            HideAll();

            ActivedSprite = tree[anim];
            ActivedSprite.gameObject.SetActive(true);

            ActivedSprite.PlayAnim(anim, index);
        }

        private void HideAll()
        {
            Dictionary<string, EzPackedSprite>.Enumerator iter = tree.GetEnumerator();
            while (iter.MoveNext())
                iter.Current.Value.gameObject.SetActive(false);
        }
    }
}
