/*
 * Shows one damage number as a row of pooled sprites and animates it over a fixed display length.
 * Callers add sprites with AddSprite, then call Display to store the position, animation data and
 * start time. LateUpdate does nothing until Display has run. On the first frame after that,
 * Prepare places the sprites side by side, centres the group and builds the alpha, position and
 * scale actions. Later frames run those actions until the elapsed ratio passes 1. Then the actions
 * reset their effects, each sprite is put into its stored return pool, and the field's effect
 * manager removes this font and lowers its count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NDamage.NXml;
using NGameObject.NObject.NField.NDamageFont.NObjectProperty;

namespace NGameObject.NObject.NField.NDamageFont
{
    public class FontObjectComponent
    {
        /// <summary>
        /// Phases chosen from the elapsed-time ratio by GetState; LateUpdate acts only on Destroy.
        /// </summary>
        public enum EState
        {
            Moving,
            Hiding,
            Destroy
        }

        private List<FontSprite> _listSpriteInfo = new List<FontSprite>();
        private readonly List<IAction> _listAction = new List<IAction>();

        /// <summary>
        /// _isStartAnim is set by Display and cleared on expiry. _isInitAnim records that Prepare
        /// has run, so layout happens once, on the frame after Display.
        /// </summary>
        private bool _isStartAnim;
        private bool _isInitAnim;

        private float _displayStartTime;
        /// <summary>
        /// Seconds the font lives: ratio = elapsed / this, so with 1.0 the font is destroyed on the
        /// first frame more than one second after Display.
        /// </summary>
        private float _displayLength = 1.0f;

        private float _height;

        private float _limitY = 30;
        /// <summary>
        /// Ratio at which GetState moves from Moving to Hiding, e.g. 0.7 s into a 1.0 s display.
        /// </summary>
        private float _hideStartRatio = 0.7f;
        private float _betweenOffset = -8f;

        /// <summary>
        /// Stored by Display and consumed by Prepare on the next LateUpdate.
        /// </summary>
        private Vector3 position;
        private NDamage.NXml.Animation animation;

        public GameObject gameObject { get; set; }
        /// <summary>
        /// Current world y plus 80% of the average sprite height measured in Prepare; _height is 0
        /// until Prepare has run.
        /// </summary>
        public float NextHeight { get { return gameObject.transform.position.y + _height * 0.8f; } }

        public Agent TargetAgent { get; set; }
        public uint MarkerHandle { get; set; }


        public void LateUpdate()
        {
            if (!_isStartAnim) return;
            if (!_isInitAnim)
            {
                // Layout gets a frame of its own and the method returns, because the actions only
                // exist once Prepare has created them.
                Prepare(position);
                _isInitAnim = true;
                return;
            }

            // E.g. 0.75 s elapsed with a 1.0 s length gives 0.75, which is Hiding; 1.02 gives
            // Destroy.
            var ratio = (Time.time - _displayStartTime) / _displayLength;

            if (GetState(ratio) == EState.Destroy)
            {
                // Alpha goes back to 1 and scale back to one before the sprites are pooled, so the
                // next user of a sprite starts from neutral values.
                foreach (var action in _listAction) action.Destroy();
                // Cleared so later LateUpdate calls return at once.
                _isStartAnim = false;
                Destroy();
                return;

            }

            foreach (var action in _listAction) action.Update();
        }

        /// <summary>
        /// Above 1 is Destroy, below _hideStartRatio is Moving, anything between is Hiding; a ratio
        /// of exactly 1.0 is still Hiding.
        /// </summary>
        private EState GetState(float ratio)
        {
            if (ratio > 1.0f) return EState.Destroy;
            if (ratio < _hideStartRatio) return EState.Moving;

            return EState.Hiding;
        }

        /// <summary>
        /// Each sprite gets full alpha and a paused animation before it is enqueued in its own
        /// pool. Afterwards the field's damage font count is lowered and this font's game object is
        /// handed to RemoveFont.
        /// </summary>
        void Destroy()
        {
            foreach (var data in _listSpriteInfo)
            {
                var ezSprite = data.PackedSprite;

                var amount = ezSprite.color;
                amount.a = 1.0f;
                ezSprite.SetColor(amount);

                ezSprite.PauseAnim();
                data.ReturnPool.Enqueue(ezSprite);
            }

            var field = Static.Instance.Field;
            field.EffectManager.DamageFontCount--;
            field.EffectManager.RemoveFont(gameObject);
        }

        void Prepare(Vector3 position)
        {
            // With no sprites nothing is laid out and no actions are made; the font still expires
            // through the ratio check in LateUpdate.
            if (_listSpriteInfo.Count < 1) return;

            float z = 0.0f;
            float widthSum = 0.0f;
            float heightSum = 0.0f;

            foreach (var data in _listSpriteInfo)
            {
                var eZSprite = data.PackedSprite;
                // Each sprite sits at the running width with up to 3 units of random vertical
                // jitter either way, and 0.01 lower z than the sprite before it.
                eZSprite.transform.localPosition = new Vector3(widthSum, UnityEngine.Random.Range(-3f, 3f), z);
                eZSprite.PlayAnim(data.AnimName, 0);
                eZSprite.gameObject.SetActive(true);

                const float criticalMarkTrail = .3f;
                const float noneCriticalMarkTrail = .8f;

                // The step is a fraction of the sprite width, so glyphs overlap: two 20-wide
                // digits put the second at x 16 and leave widthSum at 32.
                var trail = data.IsCriticalMark ? criticalMarkTrail : noneCriticalMarkTrail;
                widthSum += eZSprite.width * trail;
                heightSum += eZSprite.height;
                z -= 0.01f;
            }

            var heightAverage = heightSum / _listSpriteInfo.Count;
            _height = heightAverage;


            var centerPosition = widthSum / 2;

            var newPosition = position;
            // Moves left by half the total step and right by half the first sprite's width. E.g.
            // widthSum 32 and a first width of 20 give x += -16 + 10 = -6.
            newPosition.x += (-centerPosition + _listSpriteInfo[0].PackedSprite.width * .5f);

            gameObject.transform.position = newPosition;

            // All three actions share _displayStartTime as their base, so XML start and end times
            // are offsets from the Display call.
            _listAction.Add(new ChangeAlpha(ref _listSpriteInfo, _displayStartTime, animation.Alpha));
            _listAction.Add(new ChangePosition(gameObject, _displayStartTime, animation.Position));
            _listAction.Add(new ChangeScale(gameObject, _displayStartTime, animation.Scale));
        }

        public void Display(Vector3 position, NDamage.NXml.Animation animation, float layer)
        {
            // The layer value becomes the z of the stored and applied position.
            position.z = layer;
            this.position = position;
            this.animation = animation;
            // Reparented under the field's damage font Using container.
            gameObject.transform.parent = Static.Instance.Field.DamageFont.Using.transform;
            gameObject.transform.position = position;
            _displayStartTime = Time.time;
            _isStartAnim = true;
        }

        public void AddSprite(EzPackedSprite sprite, string animName, FontPool returnPool, bool isCriticalMark)
        {
            // A null sprite is ignored. Others are parented under this font object, so moving or
            // scaling gameObject carries them along.
            if (null == sprite) return;
            sprite.transform.parent = gameObject.transform;
            FontSprite fontSprite = new FontSprite(sprite, animName, returnPool, isCriticalMark);
            _listSpriteInfo.Add(fontSprite);
        }
    }
}
