/*
 * Drives a chain-style visual effect for one Bullet logic object, from its launch at the source
 * agent until it is torn down. Start picks one nested Updater strategy from the visual's flyweight
 * type. Each Update first checks the agent, the server tick, the animation load and the timeout,
 * and runs Initialize once to fix the attach offset, the target point and the timings. It then
 * advances a small state machine and hands the frame to the Updater, whose false result ends the
 * effect. Anchor and AnchorRoot record their sprite data in the source agent's AnchorEffect, and
 * Stretch waits until both records exist before drawing.
 */
namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NEffect;
    using UnityEngine;

    /// <summary>
    /// Unity component bound to a Bullet logic object. The nested Updater classes read and write
    /// its private fields directly.
    /// </summary>
    public class Chain : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Bullet>
    {
        /// <summary>
        /// Current phase of the chain. Lazer switches it to None in Start, so the state machine in
        /// Update never moves for that type.
        /// </summary>
        protected EState _state = EState.Shooting;
        public enum EState : int 
        { 
            None = 0,
            Shooting = 1,
            Stay = 2,
            ReturnToMe = 3,
            MoveToTarget = 4,
        }

        /// <summary>
        /// Set once by Initialize. Update calls Initialize only while this is false, so the target
        /// point and timings are computed exactly once.
        /// </summary>
        private bool _init = false;

        /// <summary>
        /// Attach offset from the source agent's position. X comes from the flyweight and is
        /// mirrored when the context faces left, Y is copied as is, and Z takes the visual's
        /// zOrder.
        /// </summary>
        public Vector3 _fromOffset;
        /// <summary>
        /// World-space end point of the chain, fixed by Initialize and never moved afterwards.
        /// </summary>
        public Vector3 _toPosition;

        /// <summary>
        /// Per-type strategy chosen in Start. A null value makes Update destroy the effect.
        /// </summary>
        private Updater _updater;

        /// <summary>
        /// Seconds spent in the current state. Every state transition resets it to 0.
        /// </summary>
        public float _accum;
        /// <summary>
        /// Seconds the chain holds in Stay. It is 1 s when aimed at an agent, and otherwise the
        /// bullet's move time minus _chainTimelength, clamped at 0.
        /// </summary>
        public float _stayTimelength;
        public float _chainTimelength;
        public float _moveTimelength;
        /// <summary>
        /// True when the end point lies at or to the right of the start point. Update destroys the
        /// effect as soon as the live direction differs from this stored value.
        /// </summary>
        public bool _direction;

        public Chain()
        {
        }

        /// <summary>
        /// Runs before the first Update. It rejects an invalid source agent and makes sure the
        /// agent has an AnchorEffect holder for the updaters to fill.
        /// </summary>
        public override void Start()
        {
            if (null == LogicObject)
                return;

            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;
            BulletRoot root = LogicObject.Root;

            // If the source agent fails the check, the private Destroy below releases and destroys
            // the effect right away.
            if (false == Common.CheckAgent(root.FromAgent))
            {
                Destroy(this);
                return;
            }

            // Anchor and AnchorRoot write into this shared holder, and Stretch reads from it. It
            // is created only when missing, so chains on the same agent share one holder.
            if (null == root.FromAgent.AnchorEffect)
            {
                root.FromAgent.AnchorEffect = new Agent.TAnchorEffect();
            }

            // 타입별 업데이터 설정
            switch (visual.Flyweight.eType)
            {
                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.Anchor:
                    _updater = new Anchor();
                    break;

                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.AnchorRoot:
                    _updater = new AnchorRoot();
                    break;

                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.Stretch:
                    _updater = new Stretch();
                    break;

                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.Dash:
                    _updater = new Dash();
                    break;

                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.Lazer:
                    _updater = new Lazer();
                    // Lazer times itself in Lazer.Update. With the state at None, none of the
                    // branches in Update match, and only the Lazer's own timer can end the effect.
                    _state = EState.None;
                    break;

                // An unknown visual type is logged, and the effect is destroyed before any updater
                // exists.
                default:
                    Debug.Log("Wrong Chain Visual Type : " + visual.Flyweight.eType);
                    Destroy(this);
                    return;
            }
        }

        /// <summary>
        /// Runs the per-frame guards in a fixed order, then the state machine, then the direction
        /// check, then the type updater. Any failed check tears the effect down through the private
        /// Destroy.
        /// </summary>
        public override void Update()
        {
            if (null == LogicObject)
                return;

            BulletRoot root = LogicObject.Root;
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;

            if (null == _updater)
            {
                Destroy(this);
                return;
            }

            if (false == Common.CheckAgent(root.FromAgent))
            {
                Destroy(this);
                return;
            }

            // A positive front width requires the target agent info to still have a paired object.
            // Otherwise the effect is destroyed.
            if (0 < root.ToTargetFrontMaxWidth)
            {
                if (null == root.ToAgentInfo.agent.Pair)
                {
                    Destroy(this);
                    return;
                }
            }

            // Nothing happens until the server clock reaches the visual's start tick.
            if (visual.Tick > Logic.Static.Entity.ServerTick)
                return;

            // The first frame past the start tick only loads the animation and then returns, so
            // the rest of the work starts on the next frame. Dash and Lazer pass false as the last
            // LoadAnim argument, and all other types pass true.
            if (null == visual.Anim)
            {
                if (visual.Flyweight.eType == ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.Dash
                    || visual.Flyweight.eType == ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.Lazer)
                {
                    if (false == Common.LoadAnim(visual, LogicObject.GameObject, false))
                    {
                        Destroy(this);
                        return;
                    }
                }
                else
                {
                    if (false == Common.LoadAnim(visual, LogicObject.GameObject, true))
                    {
                        Destroy(this);
                        return;
                    }
                }

                return;
            }

            // Timeout is checked only after the animation is loaded.
            if (Common.CheckTimeout(visual))
            {
                Destroy(this);
                return;
            }

            // Initialize reads the sprite's width and frames through the updaters, so it waits
            // until a sprite exists.
            if (null == visual.Anim.Sprite)
                return;

            // Initialize returns false when the source agent is gone or the target agent fails its
            // check, and that ends the effect.
            if (false == _init)
            {
                if (false == Initialize())
	            {
                    Destroy(this);
		            return;
	            }
            }

            // The elapsed time is added only after the animation update, and the state checks
            // below compare the new _accum against each phase length.
            Common.UpdateAnim(visual);

            _accum += Time.deltaTime;

            // Dash sets its angle once in Dash.Initialize from the jump's fixed endpoints. Every
            // other type re-aims each frame because the source agent can move.
            if (visual.Flyweight.eType != ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.EVisualType.Dash)
            {
                UpdateAngle();
            }

            // Live start point. It follows the source agent each frame, while _toPosition stays
            // fixed.
            Vector3 fromPosition = root.FromAgent.transform.position + _fromOffset;

            // 상태 업데이트
            if (EState.Shooting == _state)
            {
                // Shooting lasts _chainTimelength (0.15 s). For example, at 60 fps about nine
                // frames pass before the state becomes Stay.
                if (_chainTimelength <= _accum)
                {
                    _accum = 0.0f;
                    _state = EState.Stay;
                }
            }
            else if (EState.Stay == _state)
            {
                // While the source agent performs a chain jump (type 6), the chain switches to
                // MoveToTarget and takes its duration from the jump's tick span.
                if (root.FromAgent.ActionNew.Stock.Jump.Type == 6) // Stock.Jump.eType.Chain
                {
	                _accum = 0.0f;
	                _state = EState.MoveToTarget;

                    Logic.NFeature.NProperty.NAction.NJump.Chain chainJump = (root.FromAgent.ActionNew.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Chain);
                    // The ticks are milliseconds, so FromTick 1000 and ToTick 1400 give 0.4 s.
                    // Stretch divides _accum by this value to retract its segments during the
                    // jump.
                    _moveTimelength = (chainJump.ToTick - chainJump.FromTick) / 1000.0f;
                }

                // When the stay ends, a front-width chain retracts through ReturnToMe. A chain
                // aimed at an agent, where the width is 0, is destroyed at once after its 1 s
                // stay.
                if (_accum >= _stayTimelength)
                {
                    if (root.ToTargetFrontMaxWidth != 0)
                    {
                        _accum = 0.0f;
                        _state = EState.ReturnToMe;
                    }
                    else
                    {
                        Destroy(this);
                        return;
                    }
                }
            }
            else if (EState.ReturnToMe == _state)
            {
                // The retraction takes the same 0.15 s as the shot out.
                if (_accum >= _chainTimelength)
                {
                    Destroy(this);
                    return;
                }
            }
            else if (EState.MoveToTarget == _state)
            {
                // The move ends, and the effect with it, once the agent leaves the chain jump or
                // the server clock reaches the jump's end tick.
                if (root.FromAgent.ActionNew.Stock.Jump.Type != 6) // Stock.Jump.eType.Chain
                {
                    Destroy(this);
                    return;
                }

                Logic.NFeature.NProperty.NAction.NJump.Chain chainJump = (root.FromAgent.ActionNew.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Chain);
                // ToTick and the server tick are compared directly, so both are on the same clock.
                if (chainJump.ToTick <= Logic.Static.Entity.ServerTick)
                {
                    Destroy(this);
                    return;
                }
            }

            bool direction = true;
            if (fromPosition.x > _toPosition.x)
            {
                direction = false;
            }

            // This uses the same rule as _direction in Initialize. If the agent crosses to the
            // other side of the end point, the chain is torn down instead of being drawn
            // backwards.
            if (direction != _direction)
            {
                Destroy(this);
                return;
            }

            // 타입 업데이트
            if (false == _updater.Update(this))
            {
                // Updaters return false to end the effect. Lazer does so when its shot finishes,
                // Stretch when the holder is gone or the length is zero.
                Destroy(this);
                return;
            }
        }

        /// <summary>
        /// The one teardown path for every exit. The updater's Release runs first, while the sprite
        /// still exists, and only then is the GameObject destroyed.
        /// </summary>
        private void Destroy(Chain chain)
        {
            if (null != _updater)
            {
                _updater.Release(chain);
            }

            // Clears the agent's shared holder. Any other chain on the same agent then sees null,
            // and a Stretch updater returns false on its next frame.
            chain.LogicObject.Root.FromAgent.AnchorEffect = null;
            Common.Destroy(chain.LogicObject.GameObject, chain.LogicObject.Visual);
        }

        /// <summary>
        /// Computes the attach offset, the end point, the facing and the timings once, then lets
        /// the updater prepare its sprite. It returns false if it has already run or if an agent
        /// check fails.
        /// </summary>
        private bool Initialize()
        {
            if (_init)
                return false;

            _init = true;

            BulletRoot root = LogicObject.Root;
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;

            if (false == Common.CheckAgent(root.FromAgent))
                return false;

            // The Z of the offset is the visual's zOrder, so the start point also carries the draw
            // depth.
            _fromOffset = new Vector3(visual.Flyweight.AttachPositionOffsetX, visual.Flyweight.AttachPositionOffsetY, visual.zOrder);

            if (false == visual.Context.Direction)
            {
                _fromOffset.x = -_fromOffset.x;
            }

            Vector3 fromPosition = root.FromAgent.transform.position + _fromOffset;

            Agent agent = visual.Context.Agent;

            // With a positive front width the end point is a fixed reach ahead of the start point.
            // Otherwise it is taken from the target agent.
            if (0 < root.ToTargetFrontMaxWidth)
            {
                Vector3 vForward = Vector3.forward;
                float targetFrontMaxWidth = root.ToTargetFrontMaxWidth;
                if (visual.Context.Direction)
                {
                    vForward = Vector3.forward;
                    // Only X is set here. Y and Z keep the field's current values, which are zero
                    // on a fresh component.
                    _toPosition.x = targetFrontMaxWidth;
                }
                else
                {
                    vForward = Vector3.back;
                    _toPosition.x = -targetFrontMaxWidth;
                }

                // Rotates by DefaultShotAngle around forward for right-facing or back for
                // left-facing, which mirrors the tilt. For example, width 300 facing left gives
                // (-300, 0, 0), and this vector is rotated around back.
                Quaternion RotationAngle = Quaternion.AngleAxis(visual.Flyweight.DefaultShotAngle, vForward);

                _toPosition = RotationAngle * _toPosition;

                // Converts the rotated reach into a world point relative to the start.
                _toPosition += fromPosition;
            }
            else
            {
                // The target agent comes from the paired object of ToAgentInfo. If it fails the
                // check, Initialize returns false and the effect ends.
                Agent toAgent = root.ToAgentInfo.agent.Pair as Agent;
                if (false == Common.CheckAgent(toAgent))
                    return false;

                _toPosition = toAgent.transform.position;
                // A hit offset moves the end point on the target. Without one, the end point is
                // lifted by the same Y offset as the start, so the chain stays level.
                if (null != root.ToAgentInfo.hitOffset)
                {
                    _toPosition.x += root.ToAgentInfo.hitOffset.RelativeX;
                    _toPosition.y += root.ToAgentInfo.hitOffset.RelativeY;
                }
                else
                {
                    // Only Y is adjusted in this case. X stays at the target's own position.
                    _toPosition.y += _fromOffset.y;
                }
            }

            // Ties count as right-facing. For example, from.x 5 and to.x 5 gives true.
            _direction = true;
            if (fromPosition.x > _toPosition.x)
            {
                _direction = false;
            }

            // Shot-out and retraction time in seconds, shared by Shooting, ReturnToMe and the
            // Anchor/Stretch interpolation.
            _chainTimelength = 0.15f;

            if ( root.ToTargetFrontMaxWidth == 0 )
            {
                _stayTimelength = 1.0f;
            }
            else
            {
                // MoveTimeLength is converted from ms to seconds. For example, 600 gives 0.6 -
                // 0.15 = 0.45 s, while 100 gives -0.05, which is clamped to 0.
                _stayTimelength = (root.MoveTimeLength * 0.001f) - _chainTimelength;
                if (0.0f > _stayTimelength)
                {
                    _stayTimelength = 0.0f;
                }
            }

            // The angle is set before the updater's Initialize, so Lazer and Stretch see the
            // already rotated resource.
            UpdateAngle();

            // The updater is prepared last, so it can use _fromOffset, _toPosition and _direction.
            if (_updater != null)
            {
                _updater.Initialize(this);
            }

            return true;
        }

        /// <summary>
        /// Rotates the animation resource around Z so it points from the live start point to the
        /// end point.
        /// </summary>
        private void UpdateAngle()
        {
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;

            Vector3 fromPosition = LogicObject.Root.FromAgent.transform.position + _fromOffset;
            Vector3 toPosition = _toPosition;

            float distanceX = toPosition.x - fromPosition.x;
            float distanceY = toPosition.y - fromPosition.y;
            // Atan2 gives the full-circle angle. For example, dx -10 and dy 10 give 135 degrees.
            float fRadian = Mathf.Atan2(distanceY, distanceX);
            float fAngle = fRadian * Mathf.Rad2Deg;

            float retAngle = 0.0f;
            if (false == _direction)
            {
                // A left-facing chain subtracts 180, so the example above becomes -45 degrees. The
                // flipped sprite then still reaches the target.
                retAngle = -180.0f;
            }

            LogicObject.Visual.Anim.Resource.Value.transform.localEulerAngles = new Vector3(0.0f, 0.0f, fAngle + retAngle);
        }

        /// <summary>
        /// Unity calls this when the component goes away. It unloads the animation and releases the
        /// visual's heavy effect.
        /// </summary>
        public override void OnDestroy()
        {
            if (null == LogicObject)
                return;

            Common.UnloadAnim(LogicObject.Visual);
            Common.ReleaseHeavyEffect(LogicObject.Visual);
        }

        /// <summary>
        /// Per-type strategy. Chain calls Initialize once after its own setup, Update every frame,
        /// and Release from Destroy.
        /// </summary>
        abstract class Updater
        {
            /// <summary>
            /// Returns false to have Chain destroy the effect.
            /// </summary>
            public abstract bool Update(Chain chain);

            /// <summary>
            /// Default does nothing. Dash and Lazer override it to rework the sprite's frames.
            /// </summary>
            public virtual void Initialize(Chain chain)
            {
            }

            /// <summary>
            /// Default does nothing. Dash and Lazer override it to hand back the registered sprite
            /// items.
            /// </summary>
            public virtual void Release(Chain chain)
            {

            }
        }

        /// <summary>
        /// Moves the tip sprite along the chain. It goes out during Shooting, stays at the end
        /// point during Stay and MoveToTarget, and comes back during ReturnToMe.
        /// </summary>
        class Anchor : Updater
        {
            public override bool Update(Chain chain)
            {
                BulletRoot root = chain.LogicObject.Root;
                NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                // Records the tip's position and sprite width on the first update only. Stretch
                // waits for this record.
                if (null != root.FromAgent.AnchorEffect && null == root.FromAgent.AnchorEffect.AnchorInfo)
                {
                    root.FromAgent.AnchorEffect.AnchorInfo = new Agent.TAnchorEffect.TInfo();
                    root.FromAgent.AnchorEffect.AnchorInfo.Position = visual.Anim.Resource.Value.transform.position;
                    root.FromAgent.AnchorEffect.AnchorInfo.Width = visual.Anim.Sprite.width;
                }

                Vector3 fromPosition = root.FromAgent.transform.position + chain._fromOffset;
                Vector3 position = fromPosition;

                // _accum runs from 0 to 0.15, so the Lerp factor goes from 0 to 1. For example, at
                // _accum 0.075 the tip is halfway.
                if (Chain.EState.Shooting == chain._state)
                {
                    position = Vector3.Lerp(fromPosition, chain._toPosition, chain._accum / chain._chainTimelength);
                }
                else if (Chain.EState.Stay == chain._state || Chain.EState.MoveToTarget == chain._state)
                {
                    position = chain._toPosition;
                }
                else if (Chain.EState.ReturnToMe == chain._state)
                {
                    position = Vector3.Lerp(chain._toPosition, fromPosition, chain._accum / chain._chainTimelength);
                }

                // Z is forced to -20 no matter what depth the offset carries.
                position.z = -20;

                visual.Anim.Resource.Value.transform.position = position;


                return true;
            }
        }

        /// <summary>
        /// Keeps the root sprite pinned at the live attach point on the source agent.
        /// </summary>
        class AnchorRoot : Updater
        {
            public override bool Update(Chain chain)
            {
                BulletRoot root = chain.LogicObject.Root;
                NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                // Records the root's position and width once. Stretch needs both this and the
                // Anchor record.
                if (null != root.FromAgent.AnchorEffect && null == root.FromAgent.AnchorEffect.AnchorRootInfo)
                {
                    root.FromAgent.AnchorEffect.AnchorRootInfo = new Agent.TAnchorEffect.TInfo();
                    root.FromAgent.AnchorEffect.AnchorRootInfo.Position = visual.Anim.Resource.Value.transform.position;
                    root.FromAgent.AnchorEffect.AnchorRootInfo.Width = visual.Anim.Sprite.width;
                }

                // The same start point as Chain uses, with depth forced to -20.
                Vector3 position = root.FromAgent.transform.position + chain._fromOffset;
                position.z = -20;

                visual.Anim.Resource.Value.transform.position = position;

                return true;
            }
        }

        /// <summary>
        /// Fills the span between start and end point with copies of the visual's sprite, and shows
        /// or hides them in order by state.
        /// </summary>
        class Stretch : Updater
        {
            /// <summary>
            /// Ordered from the start point outward. The first entry is the original sprite.
            /// </summary>
            private System.Collections.Generic.List<EzPackedSprite> SpriteList;
            private System.Collections.Generic.List<EzPackedSprite> SpriteReverseList;

            /// <summary>
            /// Width of the original sprite, used as the spacing between copies.
            /// </summary>
            private float spriteWidth;

            public Stretch()
            {
            }

            /// <summary>
            /// Builds the segment list on the first call and repositions the segments on later
            /// calls, then shows or hides them by the chain's state.
            /// </summary>
            public override bool Update(Chain chain)
            {
                BulletRoot root = chain.LogicObject.Root;
                NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                // A missing holder means another chain on this agent has been destroyed, so this
                // chain ends too.
                if (null == root.FromAgent.AnchorEffect)
                    return false;

                // The chain stays alive without drawing until both the Anchor and the AnchorRoot
                // chains have recorded their info.
                if (null == root.FromAgent.AnchorEffect.AnchorInfo || null == root.FromAgent.AnchorEffect.AnchorRootInfo)
                    return true;

                Vector3 fromPosition = root.FromAgent.transform.position + chain._fromOffset;
                // Unit direction from start to end, scaled to one sprite width, which gives the
                // step between segments.
                Vector3 toPosition = chain._toPosition - fromPosition;
                
                toPosition.Normalize();
                toPosition *= spriteWidth;

                // First pass: measure the span and clone the sprite. The clones start inactive so
                // that Shooting can reveal them.
                if (null == SpriteList)
                {
                    SpriteList = new System.Collections.Generic.List<EzPackedSprite>();
                    SpriteReverseList = new System.Collections.Generic.List<EzPackedSprite>();

                    // This is the planar XY distance. A zero distance returns false and ends the
                    // effect.
                    float totalDistanceToTarget = Mathf.Sqrt(Mathf.Pow(Mathf.Abs(fromPosition.x - chain._toPosition.x), 2) + Mathf.Pow(Mathf.Abs(fromPosition.y - chain._toPosition.y), 2));
                    if (0 >= totalDistanceToTarget)
                        return false;

                    EzPackedSprite firstSprite = chain.LogicObject.Visual.Anim.Sprite;
                    SpriteList.Add(firstSprite);
                    SpriteReverseList.Add(firstSprite);

                    spriteWidth = firstSprite.width;

                    firstSprite.gameObject.transform.position = fromPosition;

                    // One extra segment covers the remainder. For example, span 250 and width 64
                    // give 3 + 1 = 4 clones, plus the original, for 5 entries.
                    int countOfSprite = (int)(totalDistanceToTarget / spriteWidth) + 1;
                    for (int i = 0; i < countOfSprite; ++i)
                    {
                        EzPackedSprite newSprite = Instantiate<EzPackedSprite>(firstSprite);

                        newSprite.Hide(false);
                        newSprite.PlayAnim(firstSprite.GetCurAnim().name);
                        // The clone plays the original's current animation but stays hidden until
                        // Shooting reaches it.
                        newSprite.gameObject.SetActive(false);
                        newSprite.gameObject.transform.position = firstSprite.gameObject.transform.position + toPosition * (i + 1);
                        newSprite.gameObject.transform.parent = chain.gameObject.transform;
                        newSprite.gameObject.transform.localScale = Vector3.one;
                        newSprite.gameObject.transform.localEulerAngles = firstSprite.gameObject.transform.localEulerAngles;
                        SpriteList.Add(newSprite);
                        SpriteReverseList.Add(newSprite);
                    }

                    // The original is hidden as well. Entry 0 is shown again by the first Shooting
                    // frame.
                    firstSprite.gameObject.SetActive(false);
                    SpriteReverseList.Reverse();
                }
                else
                {
                    // Later passes keep each segment's angle equal to the rotated resource, and
                    // space the segments from the live start point.
                    GameObject play = chain.LogicObject.Visual.Anim.Resource.Value;

                    int i = 0;
                    foreach (EzPackedSprite spt in SpriteList)
                    {
                        spt.gameObject.transform.localEulerAngles = play.transform.localEulerAngles;
                        spt.gameObject.transform.position = fromPosition + toPosition * i;
                        ++i;
                    }
                }

                if (Chain.EState.Shooting == chain._state)
                {
                    // Reveals segments outward. With 5 entries and ratio 0.4, index = (int)(2.0) +
                    // 1 = 3, so entries 0 to 3 are active.
                    float ratio = chain._accum / chain._chainTimelength;
                    // The +1 means at least two segments show on the first frame. Index is clamped
                    // to the last entry.
                    int index = (int)(ratio * SpriteList.Count) + 1;

                    if (index >= SpriteList.Count)
                        index = SpriteList.Count - 1;

                    int spriteIndex = 0;
                    foreach (EzPackedSprite spt in SpriteList)
                    {
                        if (spriteIndex > index)
                            break;

                        spt.gameObject.SetActive(true);
                        ++spriteIndex;
                    }
                }
                else if (Chain.EState.ReturnToMe == chain._state)
                {
                    // Hides segments starting from the far end. With 5 entries and ratio 0.4,
                    // index 2 hides the two outermost.
                    float ratio = chain._accum / chain._chainTimelength;
                    int index = (int)(ratio * SpriteReverseList.Count);

                    if (index >= SpriteReverseList.Count)
                        index = SpriteReverseList.Count - 1;

                    int spriteIndex = 0;
                    foreach (EzPackedSprite spt in SpriteReverseList)
                    {
                        if (spriteIndex >= index)
                            break;

                        spt.gameObject.SetActive(false);
                        ++spriteIndex;
                    }
                }
                else if (Chain.EState.MoveToTarget == chain._state)
                {
                    // The same far-end-first hiding, paced by the chain jump's duration instead of
                    // 0.15 s.
                    float ratio = chain._accum / chain._moveTimelength;
                    int index = (int)(ratio * SpriteReverseList.Count);

                    if (index >= SpriteReverseList.Count)
                        index = SpriteReverseList.Count - 1;

                    int spriteIndex = 0;
                    foreach (EzPackedSprite spt in SpriteReverseList)
                    {
                        if (spriteIndex >= index)
                            break;

                        spt.gameObject.SetActive(false);
                        ++spriteIndex;
                    }
                }


                return true;
            }
        }

        /// <summary>
        /// Shortens one sprite by cropping its frame UVs to the jump distance, then places and
        /// angles it once. It has no per-frame work.
        /// </summary>
        class Dash : Updater
        {
            private float _distance;
            private float _sprWidthOffset;
            private System.Collections.Generic.List<System.Collections.Generic.List<Common.SpriteItem>> _lstRegistSprItem;

            public Dash()
            {
	        }

            /// <summary>
            /// Crops every frame of the sprite to the jump length and aims it once. The registered
            /// items go back through Release when the effect is destroyed.
            /// </summary>
            public override void Initialize(Chain chain)
            {
                BulletRoot root = chain.LogicObject.Root;
                NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                EzPackedSprite sprite = visual.Anim.Sprite;

                Common.RegistPackSprite(sprite, out _lstRegistSprItem);

                float heightDistance = 0;

                Vector3 fromPosition = root.FromAgent.transform.position;
                Vector3 toPosition = chain._toPosition;

                // During a chain jump the jump's recorded start and end coordinates replace the
                // live positions, with Z set to 0.
                Logic.NFeature.NProperty.NAction.NJump.Chain chainJump = (root.FromAgent.ActionNew.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Chain);
                if (null != chainJump)
                {
                    fromPosition.x = chainJump.FromX;
                    fromPosition.y = chainJump.FromY;
                    fromPosition.z = 0;
                    toPosition.x = chainJump.ToX;
                    toPosition.y = chainJump.ToY;
                    toPosition.z = 0;
                    heightDistance = toPosition.y - fromPosition.y;
                }

                _distance = Vector3.Distance(fromPosition, toPosition);

                // The fraction of the sprite to keep. For example, width 200 and distance 50 give
                // ratio 0.25 and _sprWidthOffset 150.
                float ratio = Mathf.Clamp01(_distance / sprite.width);
                _sprWidthOffset = sprite.width - (sprite.width * ratio);

                EzTextureAnim anim = null;
                for (int i = 0; i < sprite.textureAnimations.Length; i++)
                {
                    anim = sprite.textureAnimations[i];
                    if (null == anim)
                        continue;

                    EzCSpriteFrame frame = null;
                    for (int j = 0; j < anim.spriteFrames.Length; j++)
                    {
                        frame = anim.spriteFrames[j];
                        if (null == frame)
                            continue;

                        // Keeps the right-hand part of each frame. Ratio 0.25 leaves a quarter of
                        // the UV width, and x moves right by the other three quarters.
                        float uvsWidth = frame.uvs.width * ratio;
                        frame.uvs.x += frame.uvs.width - uvsWidth;
                        frame.uvs.width = uvsWidth;
                    }
                }

                sprite.pixelPerfect = false;
                sprite.Hide(false);
                sprite.PreStart();
                sprite.Start();
                sprite.PlayAnim(visual.Flyweight.Animation);

                // If no animation is current after PlayAnim, the effect is destroyed through
                // Chain's private Destroy.
                EzUVAnimation evuvAnim = sprite.GetCurAnim();
                if (null == sprite.GetCurAnim())
                {
                    Debug.Log("Effect Visual LoadFail : GetCurAnim is NULL");
                    chain.Destroy(chain);
                    return;
                }

                float distanceX = toPosition.x - fromPosition.x;
                float distanceY = toPosition.y - fromPosition.y;
                float fRadian = Mathf.Atan2(distanceY, distanceX);
                float fAngle = fRadian * Mathf.Rad2Deg;

                // The same angle rule as Chain.UpdateAngle, computed from the jump endpoints
                // instead of the live ones.
                float retAngle = 0.0f;
                if (false == chain._direction)
                {
                    retAngle = -180.0f;
                }

                chain.LogicObject.Visual.Anim.Resource.Value.transform.position = fromPosition;
                chain.LogicObject.Visual.Anim.Resource.Value.transform.localEulerAngles = new Vector3(0.0f, 0.0f, fAngle + retAngle);
            }

            /// <summary>
            /// Gives the items registered in Initialize back to Common.RevertSpriteItem. Destroy
            /// calls this before the GameObject is removed.
            /// </summary>
            public override void Release(Chain chain)
            {
                BulletRoot root = chain.LogicObject.Root;
                NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                EzPackedSprite sprite = visual.Anim.Sprite;
                Common.RevertSpriteItem(sprite, _lstRegistSprItem);
            }

            /// <summary>
            /// Dash has nothing to animate per frame. Chain's own states and timeouts decide when
            /// it ends.
            /// </summary>
            public override bool Update(Chain chain)
            {
                return true;
            }
        }

        /// <summary>
        /// Beam that appears after a delay and grows toward the end point, then ends the effect.
        /// </summary>
        class Lazer : Updater
        {
            private float _distance;
            private float _sprRatio;
            private float _sprWidth;
            private System.Collections.Generic.List<System.Collections.Generic.List<Common.SpriteItem>> _lstRegistSprItem;

            /// <summary>
            /// Seconds before the beam shows (set to 0.8 in Initialize) and the growth time (0.15).
            /// The matching _CurTime fields count up from 0.
            /// </summary>
            private float _delayTime = 0;
            private float _delayCurTime = 0;
            private float _shotTime = 0;
            private float _shotCurTime = 0;

            public Lazer()
            {
	        }

            /// <summary>
            /// Measures the beam length, hides the sprite by zeroing every frame's UV width, starts
            /// the animation and aims it. Lazer.Update then restores the width over time.
            /// </summary>
            public override void Initialize(Chain chain)
            {
                BulletRoot root = chain.LogicObject.Root;
                NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                EzPackedSprite sprite = visual.Anim.Sprite;

                Common.RegistPackSprite(sprite, out _lstRegistSprItem);

                Vector3 fromPosition = root.FromAgent.transform.position + chain._fromOffset;

                // The length is measured from the agent's position without the attach offset.
                float distanceX = chain._toPosition.x - root.FromAgent.transform.position.x;
                float distanceY = chain._toPosition.y - root.FromAgent.transform.position.y;
                _distance = Mathf.Sqrt(distanceX * distanceX + distanceY * distanceY);
                _sprRatio = Mathf.Clamp01(_distance / sprite.width);
                _sprWidth = sprite.width * _sprRatio;

                EzTextureAnim anim = null;
                for (int i = 0; i < sprite.textureAnimations.Length; i++)
                {
                    anim = sprite.textureAnimations[i];
                    if (null == anim)
                        continue;

                    EzCSpriteFrame frame = null;
                    for (int j = 0; j < anim.spriteFrames.Length; j++)
                    {
                        frame = anim.spriteFrames[j];
                        if (null == frame)
                            continue;

                        // A zero UV width keeps the beam invisible during the delay.
                        frame.uvs.width = 0;
                    }
                }

                sprite.Hide(false);
                sprite.PreStart();
                sprite.Start();
                sprite.PlayAnim(visual.Flyweight.Animation);

                EzUVAnimation evuvAnim = sprite.GetCurAnim();
                if (null == sprite.GetCurAnim())
                {
                    Debug.Log("Effect Visual LoadFail : GetCurAnim is NULL");
                    chain.Destroy(chain);
                    return;
                }

                chain.UpdateAngle();

                // The timers start only here, so the delay counts from the first frame after
                // Initialize.
                _delayTime = 0.8f;
                _delayCurTime = 0;
                _shotTime = 0.15f;
                _shotCurTime = 0;
            }

            public override void Release(Chain chain)
            {
                BulletRoot root = chain.LogicObject.Root;
                NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                EzPackedSprite sprite = visual.Anim.Sprite;
                Common.RevertSpriteItem(sprite, _lstRegistSprItem);
            }

            /// <summary>
            /// Waits out the delay, then grows the beam over the shot time. It returns false once
            /// the shot is complete, which ends the effect.
            /// </summary>
            public override bool Update(Chain chain)
            {
                _delayCurTime += Time.deltaTime;

                // Until the delay passes, it returns true and changes nothing.
                if (_delayCurTime >= _delayTime)
                {
                    _shotCurTime += Time.deltaTime;

                    BulletRoot root = chain.LogicObject.Root;
                    NGameObject.NObject.NField.NEffect.NCommon.Visual visual = chain.LogicObject.Visual;

                    EzPackedSprite sprite = visual.Anim.Sprite;

                    Vector3 fromPosition = root.FromAgent.transform.position + chain._fromOffset;
                    Vector3 toPosition = fromPosition;

                    Vector3 direction = (chain._toPosition - fromPosition);

                    // Progress of the shot. Lerp clamps rate, so the tip stops at the end point.
                    float rate = _shotCurTime / _shotTime;
                    toPosition = Vector3.Lerp(fromPosition, chain._toPosition, rate);

                    fromPosition.z = -20;

                    // Places the sprite one cropped width back from the end point along the beam,
                    // so its far edge sits on the target. The local Z is then pushed 30 further.
                    visual.Anim.Resource.Value.transform.position = chain._toPosition - (direction.normalized * _sprWidth);

                    Vector3 vPos = visual.Anim.Resource.Value.transform.localPosition;
                    vPos.z += 30;
                    visual.Anim.Resource.Value.transform.localPosition = vPos;

                    if (null != _lstRegistSprItem)
                    {
                        // The grown length over the full length gives the UV fraction, clamped to
                        // 0..1.
                        float dist = Vector3.Distance(fromPosition, toPosition);
                        float rateUv = Mathf.Clamp01(dist / _distance);

                        EzUVAnimation evuvAnim = sprite.GetCurAnim();
                        if (null != evuvAnim)
                        {
                            int frameIndex = evuvAnim.GetCurrentFrameIndex();
                            EzSPRITE_FRAME evFrame = evuvAnim.GetCurrentFrame();

                            // The registered items are indexed by animation index, then by frame
                            // index. Out-of-range indices leave the UVs unchanged for that frame.
                            if (_lstRegistSprItem.Count > evuvAnim.index)
                            {
                                System.Collections.Generic.List<Common.SpriteItem> lstSprite = _lstRegistSprItem[evuvAnim.index];
                                if (null != lstSprite && lstSprite.Count > frameIndex)
                                {
                                    Common.SpriteItem sprItem = lstSprite[frameIndex];
                                    if (null != sprItem)
                                    {
                                        Rect rect = sprite.GetUVs();
                                        // Keeps the right-hand part, as Dash does. For example,
                                        // with _sprRatio 0.5 and item width 0.2, uvsWidth is 0.1
                                        // and x shifts by 0.1, and halfway through the shot the
                                        // visible width is about 0.05.
                                        float uvsWidth = sprItem.uvs.width * _sprRatio;
                                        rect.x = sprItem.uvs.x + (sprItem.uvs.width - uvsWidth);
                                        rect.width = Mathf.Lerp(0, uvsWidth, rateUv);
                                        sprite.SetUVs(rect);
                                    }
                                }
                            }                            
                        }
                    }

                    // After 0.15 s of growth, returning false makes Chain destroy the effect.
                    if (_shotCurTime >= _shotTime)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}
