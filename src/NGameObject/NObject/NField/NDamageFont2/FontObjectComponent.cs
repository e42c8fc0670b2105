/*
 * Draws all damage numbers that share a skin, seat flag, layer and render-queue offset through one
 * procedural HUD. Add takes a pooled Damage, gives it the glyph rects and queues it. Each
 * LateUpdate frees every HUD rect, lays out new damages, assigns fresh slots in list order,
 * advances animations and recycles expired damages. Slots left over from a larger count on the
 * previous frame are overwritten with a transparent glyph. After more than five seconds without
 * damages, the component frees its HUD and hands itself back to the font pool.
 */
using UnityEngine;
using NDamage.NXml;
using System;
using System.Collections.Generic;
using NBase.NObject;
using NGameObject.NObject.NField.NHud;

namespace NGameObject.NObject.NField.NDamageFont2
{
    public class FontObjectComponent
    {
        ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight flyweight;
        NBase.NObject.SimpleLInkedList<Damage> damageList;

        private DamageFontSetting setting = new DamageFontSetting();
        private NDamage.NXml.Animation animation;
        /// <summary>
        /// Overwritten by each Add, so every queued damage uses the lifetime of the latest Add;
        /// Init likewise uses the latest animation.
        /// </summary>
        private float _displayLength = 1.0f;
        public ProceduralHudEzui proceduralHud;

        /// <summary>
        /// Static, so it applies to every instance. It decides whether Add appends or prepends, and
        /// with it the order in which HUD slots are assigned.
        /// </summary>
        public static bool drawOldestFirst = true;

        /// <summary>
        /// Starts at MaxValue so the idle test cannot pass before the first frame that has damages.
        /// </summary>
        private float lastModified = float.MaxValue;

        private float lastTraceTime;
        private int prevTotalRectsCount;

        private static string firstAnim = "normal";
        /// <summary>
        /// White with zero alpha, used to blank stale HUD slots.
        /// </summary>
        private static Color blankColor = new Color(1f, 1f, 1f, 0f);

        public FontObjectComponent(ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight skinFlyweight,
            bool isSeatedUser, GameObject go, int unityLayer,
            UIWidget renderQueueObserverTarget, int renderQueueOffset) {
            // The HUD gets four rects per damage for both its initial and maximum sizes; e.g. an
            // initial count of 50 gives 200.
            int initialCount = Logic.NConfig.Static.NLogic.Battle.InitialDamageFontCount;
            int maximumCount = Logic.NConfig.Static.NLogic.Battle.MaximumDamageFontCount;
            flyweight = skinFlyweight;
            damageList = new SimpleLInkedList<Damage>();
            proceduralHud = ProceduralHudEzui.Create(flyweight.Path.Value, isSeatedUser, unityLayer,
                renderQueueObserverTarget, renderQueueOffset, initialCount * 4, maximumCount * 4);
            gameObject = go;
            // Parented under the field's DamageFont2 Using container.
            gameObject.transform.parent = Static.Instance.Field.DamageFont2.Using.transform;
        }

        public GameObject gameObject { get; set; }


        void Destroy() {
            
            for (;damageList.First != null;) {
                Damage damage = damageList.First.Value;
                damage.Clear(this);
                Static.Instance.Field.DamageFont2.DamagePool.Release(damage);
            }
            damageList.Clear();
            damageList = null;
            // The HUD is destroyed and the animation dropped. The component then goes back to the
            // font pool, which forgets its key and destroys its game object.
            ProceduralHudEzui.Destroy(proceduralHud);
            proceduralHud = null;
            animation = null;

            //push
            Static.Instance.Field.DamageFont2.Pool.Release(this);
        }

        public void LateUpdate() {
            // While the HUD is not ready nothing runs, including the idle check.
            if (proceduralHud == null || proceduralHud.IsReady() != true) {
                return;
            }

            // All slots are released and handed out again every frame, so a rect's index is valid
            // only within the current frame.
            proceduralHud.ReleaseRects();

            // Taken before expiry, so a frame in which the last damage expires still counts as
            // activity.
            bool events = damageList.First != null;

            // update damage font
            Damage.Pool damagePool = Static.Instance.Field.DamageFont2.DamagePool;
            SimpleLInkedList<Damage>.Node current = damageList.First;
            bool outOfRect = false;
            while (current != null) {
                Damage damage = current.Value;
                // Layout happens on the first frame the damage is processed, not in Add.
                if (damage.initialized != true) {
                    Init(damage);
                }

                // set vertex data
                for (int i = 0, count = damage.rects.Count; i < count; i++)
                {
                    int index = proceduralHud.AddRect();
                    // A negative index means the HUD is full; this damage and all later ones are
                    // neither animated nor expired this frame.
                    if (index < 0) {
                        outOfRect = true;
                        break;
                    }

                    damage.rects[i].index = index;
                }

                if (outOfRect) {
                    break;
                }

                // update animation
                bool isAlive = damage.Update(this, _displayLength);

                // destroy
                if (isAlive == false) {
                    // The node is kept before advancing, so removing it does not lose the loop
                    // position.
                    damage.Clear(this);
                    damagePool.Release(damage);
                    SimpleLInkedList<Damage>.Node prev = current;
                    current = current.Next;
                    damageList.Remove(prev);
                    continue;
                }

                current = current.Next;
            }

            // 여기까지 했을 때점 이후에는 clear를 하지 않으면 랜더큐에 이전 글자 정보가 남아있는 문제가 있었다. 그래서 강제로 0을 더 그리게 한다.
            int newTotalRectsCount = proceduralHud.Count;
            // E.g. 12 rects last frame and 8 now give reduceCount 4, so slots 11, 10, 9 and 8 are
            // rewritten as a transparent "normal" frame 0 at the origin with scale 1.
            int reduceCount = prevTotalRectsCount - newTotalRectsCount;
            Vector3 empty = Vector3.zero;
            float scale = 1f;
            if (0 < reduceCount) {
                // clear last
                int limit = prevTotalRectsCount - 1;
                for (int i = 0; i < reduceCount; i++) {
                    proceduralHud.ChangeRect(limit, 0, firstAnim, empty, scale, blankColor);
                    limit--;
                }
            }

            // 마지막 dirty time 갱신
            prevTotalRectsCount = newTotalRectsCount;
            if (events) {
                lastModified = Time.time;
            }

            // E.g. with the last damage seen at t = 20, the component is destroyed on the first
            // ready frame after t = 25.
            if (5f < Time.time - lastModified) {
                Destroy();
            }
        }

        public void Add(
            List<Damage.Rect> rectList,
            Vector3 pivotPos, Vector3 offset,
            NDamage.NXml.Animation animation, float layer, float scale) {

            // At capacity, up to five nodes are dropped from the front. The front holds the oldest
            // damages only when drawOldestFirst is true; otherwise it holds the newest.
            if (Logic.NConfig.Static.NLogic.Battle.MaximumDamageFontCount <= damageList.Count) {

                // remove the oldest or most outdated damages
                for (int i = 0; i < 5; i++)
                {
                    var node = damageList.First;
                    if (node == null) {
                        break;
                    }

                    Damage damage = node.Value;
                    damage.Clear(this);
                    Static.Instance.Field.DamageFont2.DamagePool.Release(damage);
                    damageList.Remove(node);
                }
            }
            // Shared across all damages in the list, so this replaces the animation and lifetime
            // for ones already queued.
            this.animation = animation;
            _displayLength = animation.LifeTime;

            offset.z = layer;
            // The layer is set as z before scaling, so z is scaled too: offset (0,20,0), layer
            // -30.1 and scale 2 give (0,40,-60.2).
            offset *= scale;

            Damage damageInfo = Static.Instance.Field.DamageFont2.DamagePool.Capture();
            damageInfo.startTime = Time.time;
            damageInfo.initialPos = pivotPos + offset;
            // The Damage takes over rectList; Clear later gives the list and its rects back to
            // SimplePool.
            damageInfo.rects = rectList;
            damageInfo.parentScale = scale;

            if (drawOldestFirst) {
                damageList.AddLast(damageInfo);
            }
            else {
                damageList.AddFirst(damageInfo);
            }
        }

        void Init(Damage damage) {
            // Returns without setting initialized, so layout is tried again on a later frame.
            if (proceduralHud.IsReady() == false) {
                return;
            }

            float z = 0.0f;
            float widthSum = 0.0f;

            // set default data
            var rects = damage.rects;
            float regularFontWidth = flyweight.Width.Value;
            float criticalFontWidth = flyweight.EffectWidth.Value;
            float criticalFontX = flyweight.EffectX.Value;
            float criticalFontY = flyweight.EffectY.Value;

            // Skin widths and critical offsets are in unscaled units, so they are multiplied by
            // the damage's scale.
            regularFontWidth *= damage.parentScale;
            criticalFontWidth *= damage.parentScale;
            criticalFontX *= damage.parentScale;
            criticalFontY *= damage.parentScale;

            for (int i = 0; i < rects.Count; i++) {
                var rect = rects[i];
                // Each glyph starts at the running width, with ±3 units of scaled vertical jitter,
                // and z falls by 0.1 × scale per glyph.
                rect.initialLocalPos = new Vector3(widthSum, UnityEngine.Random.Range(-3f, 3f) * damage.parentScale, z);

                float width = regularFontWidth;
                // A critical mark is shifted by the skin's effect offsets and steps by the effect
                // width instead of the regular width.
                if (rect.isCriticalMark) {
                    rect.initialLocalPos.x += criticalFontX;
                    rect.initialLocalPos.y += criticalFontY;

                    width = criticalFontWidth;
                }

                widthSum += width;
                z -= 0.1f * damage.parentScale;
            }

            // Centres the row: three regular glyphs of width 10 at x 0, 10 and 20 (sum 30) become
            // -15, -5 and 5.
            float half = widthSum * 0.5f;
            for (int i = 0; i < rects.Count; i++) {
                rects[i].initialLocalPos.x -= half;
            }

            // Actions are made once per Damage object and kept through recycling; each Init
            // re-arms them with this damage's start time.
            if (damage.actions[0] == null) {
                damage.actions[0] = new NDamageFont2.NObjectProperty.ChangeAlpha();
                damage.actions[1] = new NDamageFont2.NObjectProperty.ChangePosition();
                damage.actions[2] = new NDamageFont2.NObjectProperty.ChangeScale();
            }

            (damage.actions[0] as NDamageFont2.NObjectProperty.ChangeAlpha).Init(damage.startTime, animation.Alpha);
            (damage.actions[1] as NDamageFont2.NObjectProperty.ChangePosition).Init(damage.startTime, animation.Position);
            (damage.actions[2] as NDamageFont2.NObjectProperty.ChangeScale).Init(damage.startTime, animation.Scale, setting.globalScale);

            damage.initialized = true;
        }
    }
}
