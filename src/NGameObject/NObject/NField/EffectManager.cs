/*
 * Holds shared bookkeeping for field effects: heavy effect contexts and their visuals, guest and
 * hit sounds that are still playing, counters checked against battle config limits, and
 * damage-font objects updated from here. Each heavy context maps to a count of visuals not yet
 * released. ReleaseHeavyEffect lowers that count and drops the context when its last visual goes.
 * Both sound sets are pruned of stopped sounds through the shared removeSoundList, which is
 * emptied after each pass. Fonts from two systems sit in fontTree and fontTree2. Update calls
 * LateUpdate on each, then destroys and unregisters the objects queued in fontRemoveTree, so
 * neither dictionary changes while it is being enumerated.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NGameObject.NObject.NField.NEffect.NCommon;
using NBase.NObject;

namespace NGameObject.NObject.NField
{
    public class EffectManager
    {
        /// <summary>
        /// Maps each captured context to the number of its visuals still held in heavyVisualTree.
        /// </summary>
        private Dictionary<Context, int> heavyContextTree;
        private HashSet<Visual> heavyVisualTree;

        private HashSet<NBase.NObject.Sound> guestSoundTree;
        private HashSet<NBase.NObject.Sound> hitSoundTree;

        private Dictionary<GameObject, NGameObject.NObject.NField.NDamageFont.FontObjectComponent> fontTree = new Dictionary<GameObject, NGameObject.NObject.NField.NDamageFont.FontObjectComponent>();
        private Dictionary<GameObject, NGameObject.NObject.NField.NDamageFont2.FontObjectComponent> fontTree2 = new Dictionary<GameObject, NDamageFont2.FontObjectComponent>();
        /// <summary>
        /// Used as a set of font objects waiting to be destroyed, with each key and value being the
        /// same object.
        /// </summary>
        private Dictionary<GameObject, GameObject> fontRemoveTree = new Dictionary<GameObject, GameObject>();

        /// <summary>
        /// Scratch list shared by both sound-pruning methods. Stopped sounds are collected here
        /// first because a HashSet cannot be changed while it is being enumerated.
        /// </summary>
        private List<NBase.NObject.Sound> removeSoundList;

        private float accum;

        public EffectManager()
        {
            heavyContextTree = new Dictionary<Context, int>();
            heavyVisualTree = new HashSet<Visual>();

            guestSoundTree = new HashSet<NBase.NObject.Sound>();
            hitSoundTree = new HashSet<NBase.NObject.Sound>();

            removeSoundList = new List<NBase.NObject.Sound>();

            HitVisualCount = 0;
            DamageFontCount = 0;
        }

        public Dictionary<Context, int> HeavyContextTree
        {
            get { return heavyContextTree; }
        }

        public HashSet<Visual> HeavyVisualTree
        {
            get { return heavyVisualTree; }
        }

        public HashSet<NBase.NObject.Sound> GuestSoundTree
        {
            get { return guestSoundTree; }
        }

        public HashSet<NBase.NObject.Sound> HitSoundTree
        {
            get { return hitSoundTree; }
        }

        public int HitVisualCount { get; set; }
        public int DamageFontCount { get; set; }

        public bool IsHitVisualFull
        {
            // Full once the count reaches the limit. For example, with a limit of 10, a count of
            // 10 gives true.
            get { return HitVisualCount < Logic.NConfig.Static.NLogic.Battle.HitEffectVisualLimit ? false : true; }
        }

        public bool IsDamageFontFull
        {
            get { return DamageFontCount < Logic.NConfig.Static.NLogic.Battle.HitDamageFontLimit ? false : true; }
        }

        public bool IsHitSoundFull
        {
            get
            {
                UpdateHitSound();

                // Prunes stopped hit sounds first. It then returns true while the remaining count
                // is below HitEffectSoundLimit and false once the count reaches it.
                return hitSoundTree.Count < Logic.NConfig.Static.NLogic.Battle.HitEffectSoundLimit ? true : false;
            }
        }

        public bool CaptureHeavyEffect(Context context)
        {
            // Starts the count at the context's VisualCount. Dictionary.Add throws if the same
            // context is captured twice.
            heavyContextTree.Add(context, context.VisualCount);

            foreach (Visual visual in context)
            {
                heavyVisualTree.Add(visual);
            }

            return true;
        }

        public void ReleaseHeavyEffect(Visual visual)
        {
            // Visuals that were never captured are ignored.
            if (!heavyVisualTree.Remove(visual)) return;

            int originVisualCount;
            if (!heavyContextTree.TryGetValue(visual.Context, out originVisualCount)) return;

            heavyContextTree.Remove(visual.Context);
            // The count is updated by removing and re-adding the entry, and the context is dropped
            // when its last visual is released. For example, a context with 3 visuals goes 3, 2,
            // 1, then removed.
            if (1 >= originVisualCount) return;

            heavyContextTree.Add(visual.Context, originVisualCount - 1);
        }

        public int UpdateGuestSound()
        {
            var iter = guestSoundTree.GetEnumerator();
            while (iter.MoveNext())
            {
                NBase.NObject.Sound sound = iter.Current;

                if (sound.IsStop)
                {
                    removeSoundList.Add(sound);
                }
            }

            var enumerator = removeSoundList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                NBase.NObject.Sound sound = enumerator.Current;

                guestSoundTree.Remove(sound);
            }
            removeSoundList.Clear();

            return guestSoundTree.Count;
        }

        public int UpdateHitSound()
        {
            var iter = hitSoundTree.GetEnumerator();
            while (iter.MoveNext())
            {
                NBase.NObject.Sound sound = iter.Current;

                if (sound.IsStop)
                {
                    removeSoundList.Add(sound);
                }
            }

            var enumerator = removeSoundList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                NBase.NObject.Sound sound = enumerator.Current;

                hitSoundTree.Remove(sound);
            }
            removeSoundList.Clear();

            return hitSoundTree.Count;
        }

        public void UpdateSound()
        {
            accum += Time.deltaTime;

            // Pruning is skipped until at least one second of frame time has accumulated.
            if (accum < 1.0f) return;

            UpdateGuestSound();
            UpdateHitSound();
        }

        public NGameObject.NObject.NField.NDamageFont.FontObjectComponent AddFont(GameObject gameObject)
        {
            var comp = new NGameObject.NObject.NField.NDamageFont.FontObjectComponent();
            comp.gameObject = gameObject;

            // Dictionary.Add throws if the object is already registered, whereas AddFont2 ignores
            // duplicates.
            fontTree.Add(gameObject, comp);

            return comp;
        }

        public void RemoveFont(GameObject gameObject)
        {
            // Only queues the object, ignoring duplicates. Destruction and unregistering happen in
            // Update, so this can be called while the font dictionaries are being enumerated.
            if (fontRemoveTree.ContainsKey(gameObject)) return;
            fontRemoveTree.Add(gameObject, gameObject);
        }

        public void AddFont2(NGameObject.NObject.NField.NDamageFont2.FontObjectComponent damageFont)
        {
            if (fontTree2.ContainsKey(damageFont.gameObject)) return;
            fontTree2.Add(damageFont.gameObject, damageFont);
        }

        public void Update()
        {
            var fontIter = fontTree.GetEnumerator();
            while (fontIter.MoveNext())
            {
                var pair = fontIter.Current;
                // Unity's overloaded null check makes a destroyed GameObject compare equal to
                // null, so such entries are queued for removal instead of being updated.
                if (null == pair.Key.gameObject)
                {
                    RemoveFont(pair.Key);
                    continue;
                }

                pair.Value.LateUpdate();
            }

            var fontIter2 = fontTree2.GetEnumerator();
            while (fontIter2.MoveNext())
            {
                var pair = fontIter2.Current;
                if (null == pair.Key.gameObject)
                {
                    RemoveFont(pair.Key);
                    continue;
                }

                pair.Value.LateUpdate();
            }

            var iter = fontRemoveTree.GetEnumerator();
            while (iter.MoveNext())
            {
                var pair = iter.Current;
                var key = pair.Key;
                // A key that is already destroyed skips Destroy but is still removed from the
                // dictionaries.
                if (null != key)
                {
                    UnityEngine.Object.Destroy(key);
                }

                // Each key is removed from fontTree if present there, otherwise from fontTree2.
                if (fontTree.ContainsKey(key))
                {
                    fontTree.Remove(key);
                }
                else
                {
                    fontTree2.Remove(key);
                }
            }

            // Clearing the queue means each object is destroyed and unregistered only once.
            fontRemoveTree.Clear();
        }
    }
}
