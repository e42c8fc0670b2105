/*
 * Holds the per-hit state of one damage number in the batched system: start time, anchor position,
 * glyph rects, and three actions that write colour, offset and scale into its temporary fields.
 * Update turns elapsed time into a state, runs or ends the actions, then sends each rect's final
 * position, scale and colour to the owning font's procedural HUD. Instances come from the nested
 * Pool, a stack linked through prev. Clear gives rects and the rect list back to SimplePool before
 * an instance is reused.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField.NDamageFont2
{
    public class Damage
    {
        // fixed
        const float hideStartRatio = 0.7f;

        // each.
        public Damage prev;

        public bool initialized = false;
        public float startTime;
        public Vector3 initialPos;
        public List<Rect> rects;

        /// <summary>
        /// Three slots, filled by the font's Init on first use and kept across recycling.
        /// </summary>
        public NObjectProperty.IAction[] actions = new NObjectProperty.IAction[3];

        // temp
        public Vector3 movedPos = Vector3.zero;
        public Vector3 worldPos = Vector3.zero;
        public Color color = Color.white;
        public float localScale = 1f;
        public float parentScale = 1f;
        public float worldScale = 1f;

        /// <summary>
        /// Private, so new instances come only from the nested Pool.
        /// </summary>
        Damage() { }


        public void Clear(FontObjectComponent fontComp) {
            // A null rect list means Clear already ran, so a second call does nothing.
            if (rects == null) {
                // duplicated call of clear
                return;
            }

            initialized = false;

            // each
            foreach (var rect in rects) {
                // Each Rect goes back to SimplePool, then the emptied list itself, so both can be
                // reused.
                NBase.NObject.SimplePool<Rect>.Release(rect);
            }
            rects.Clear();
            NBase.NObject.SimplePool<List<Rect>>.Release(rects);
            rects = null;

            // each clean
            movedPos = Vector3.zero;
            // Resets the temporary fields so a recycled Damage starts white, at scale 1 and with
            // no offset; startTime and initialPos are set again by Add.
            color = Color.white;
            localScale = 1f;
            parentScale = 1f;
            worldScale = 1f;
        }

        public bool Update(FontObjectComponent fontObject, float length) {
            // E.g. startTime 10, now 10.8 and length 1.2 give a ratio of 0.667, which is Moving.
            float ratio = (Time.time - startTime) / length;

            bool isAlive = (GetState(ratio) != EState.Destroy);
            int actionCount = actions.Length;
            // Before the font's Init has filled the action slots, only liveness is reported and
            // nothing is drawn.
            if (actions[0] == null) {
                return isAlive;
            }

            if (isAlive == false) {
                // On expiry each action's Destroy runs, e.g. ChangeAlpha sets alpha to 0.
                for (int i = 0; i < actionCount; i++) {
                    actions[i].Destroy(this);
                }
                return false;
            }

            for (int i = 0; i < actionCount; i++) {
                actions[i].Update(this);
            }

            // Combines the animated scale with the scale given in Add.
            worldScale = localScale * parentScale;

            // justify
            for (int i = 0, e = rects.Count; i < e; i++) {
                Rect iter = rects[i];

                Vector3 localMoved = iter.initialLocalPos + movedPos;
                // E.g. initialLocalPos (-10,1,0), movedPos (0,5,0), localScale 1.5 and initialPos
                // (100,50,-30) give (85,59,-30).
                Vector3 worldMoved = localMoved * localScale + initialPos;

                // Uses the HUD slot index that the font's LateUpdate assigned this frame.
                fontObject.proceduralHud.ChangeRect(iter.index, iter.frame, iter.animName, worldMoved, worldScale, color);
            }

            return true;
        }

        public enum EState {
            Moving,
            Hiding,
            Destroy
        }

        private EState GetState(float ratio) {
            if (ratio > 1.0f) return EState.Destroy;
            if (ratio < hideStartRatio) return EState.Moving;

            return EState.Hiding;
        }

        /// <summary>
        /// LIFO free list: Release pushes onto tail and Capture pops it, making a new Damage when
        /// the list is empty. OnSceneHide forgets every pooled instance.
        /// </summary>
        public class Pool {
            Damage tail;

            public Pool() {
                NBase.NObject.Fader.onSceneHidden += OnSceneHide;
            }

            public Damage Capture() {

                Damage item = null;
                if (tail != null) {
                    item = tail;
                    tail = tail.prev;
                    // prev is cleared so a captured Damage holds no link into the free list.
                    item.prev = null;
                }
                else {
                    item = new Damage();
                }

                return item;
            }

            public void Release(Damage damage) {
                damage.prev = tail;
                tail = damage;
            }

            public void OnSceneHide() {
                tail = null;
            }
        }

        public class Rect
        {
            public string animName;
            public int frame = 0;
            public bool isCriticalMark;
            /// <summary>
            /// Stays -1 until LateUpdate assigns a HUD slot.
            /// </summary>
            public int index = -1;

            /// <summary>
            /// Set by the font's Init, relative to the centred row.
            /// </summary>
            public Vector3 initialLocalPos;

            public Rect() { }

            public void Init(string animName, int frame, bool isCriticalMark)
            {
                this.animName = animName;
                this.frame = frame;
                this.isCriticalMark = isCriticalMark;
            }
        }
    }
}
