/*
 * Flies a bullet effect from its source toward a target agent or a fixed end point, using a tween
 * updater chosen by the flyweight's curve type. Start registers a pooled load listener and creates
 * a TweenShot, TweenCurve or TweenPingPong. When the visual loads, LoadSuccess computes start and
 * end positions in InitPosition and then initializes the updater, which reads the public position
 * fields. Update checks cancellation, the source and target agents, the tick, loading and timeout
 * every frame, then advances the animation and the updater. The bullet is destroyed when the
 * updater's Update returns false.
 */
namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
    using UnityEngine;
    using NBase;
    using NBase.NObject;

    public class TweenBullet : ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Bullet>
    {
        /// <summary>
        /// Offset of the effect from the source agent, set in InitPosition; _fromPosition and
        /// _toPosition are read by the updaters.
        /// </summary>
        public Vector3 _fromOffset;
        public Vector3 _fromPosition;
        public Vector3 _toPosition;
        private TweenBulletItem.TweenUpdater _updater;
        /// <summary>
        /// Seconds accumulated in Update after the sprite is ready.
        /// </summary>
        public float _accum;
        /// <summary>
        /// True when the end point is not left of the start, false otherwise.
        /// </summary>
        public bool _direction;
        /// <summary>
        /// Added to the flight angle; negated to -180 when the bullet travels left.
        /// </summary>
        public float _adjustDegree = 180;

        public TweenBullet()
        {
        }

        /// <summary>
        /// Pooled callback that forwards a finished load to LoadSuccess; Dispose clears the owner
        /// and returns the instance to the pool.
        /// </summary>
        private class LoadingResultListener : NGameObject.NObject.NField.NEffect.NCommon.Visual.IListener
        {
            private TweenBullet owner;

            public LoadingResultListener()
            {
            }

            public static LoadingResultListener Create(TweenBullet owner)
            {
                LoadingResultListener obj = SimplePool<LoadingResultListener>.Capture();
				obj.owner = owner;
                return obj;
            }

            public override void OnLoadSuccess(NGameObject.NObject.NField.NEffect.NCommon.Visual visual)
            {
                this.owner.LoadSuccess(visual);
            }

            public override void Dispose()
            {
                this.owner = null;
                SimplePool<LoadingResultListener>.Release(this);
            }
        }

        public override void Start()
        {
            if (null == this.LogicObject)
                return;

            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = this.LogicObject.Visual;

            // The listener is registered before the updater is chosen; LoadSuccess relies on
            // _updater having been set here.
            visual.OnLoadSuccessListener = LoadingResultListener.Create( this );

            // updater 생성
            switch (visual.Flyweight.eCurvedType)
            {
                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.ECurvedType.Linear:
                    {
                        this._updater = new TweenBulletItem.TweenShot();
                    }
                    break;
                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.ECurvedType.Missile:
                    {
                        this._updater = new TweenBulletItem.TweenCurve();
                    }
                    break;
                case ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.ECurvedType.PingPong:
                    {
                        this._updater = new TweenBulletItem.TweenPingPong();
                    }
                    break;
                // An unknown curve type leaves _updater null, so Update would also destroy the
                // bullet.
                default:
                    {
                        UnityEngine.Debug.Log("Wrong Bullet Visual Type : "+visual.Flyweight.eType);
                        Common.Destroy(LogicObject.GameObject, visual);
                        return;
                    }
            }
        }

        private void LoadSuccess(NGameObject.NObject.NField.NEffect.NCommon.Visual visual)
        {
            if( null == this.LogicObject )
                return;

            // InitPosition must come first because each updater's Initialize reads _fromPosition
            // and _toPosition.
            if (false == this.InitPosition())
            {
                Destroy(this);
                return;
            }
            if (!this._updater.Initialize(this))
            {
                Destroy(this);
				return;
            }
        }

        public override void Update()
        {
            if (null == this.LogicObject)
                return;

            NGameObject.NObject.NField.NEffect.BulletRoot root = this.LogicObject.Root;
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = this.LogicObject.Visual;

            if (null == this._updater)
            {
                Destroy(this);
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Cancellation is looked up by effect index and marker handle.
            if (field.RemoveShotEffect.IsCancel(root.EffectIndex, root.MarkerHandle))
            {
                Destroy(this);
                return;
            }

            if (false == Common.CheckAgent(root.FromAgent))
            {
                Destroy(this);
                return;
            }

            // A width of 0 means the bullet flies at an agent, so that target must still exist
            // every frame.
            if (0 == root.ToTargetFrontMaxWidth)
            {
                NGameObject.NObject.NField.Agent toAgent = root.ToAgentInfo.agent.Pair as NGameObject.NObject.NField.Agent;
                if (null == toAgent || null == toAgent.gameObject)
                {
                    Destroy(this);
                    return;
                }
            }

            if (visual.Tick > Logic.Static.Entity.ServerTick)
            {
                return;
            }

            if (null == visual.Anim)
            {
                if (!Common.LoadAnim(visual, this.LogicObject.GameObject, true))
                {
                    Destroy(this);
                }
                return;
            }

			// Timeout is checked only after the animation has started loading.
			if( Common.CheckTimeout( visual ) )
			{
				Destroy( this );
				return;
			}

            if (null == visual.Anim.Sprite)
            {
                return;
            }

            Common.UpdateAnim(visual);

            this._accum += UnityEngine.Time.deltaTime;

            // The updater returns false when its tween has ended or failed.
            if (!this._updater.Update())
            {
                Destroy(this);
                return;
            }
        }

        private void Destroy(TweenBullet bullet)
        {
            Common.Destroy(bullet.LogicObject.GameObject, bullet.LogicObject.Visual);
        }

        private bool InitPosition()
        {
            NGameObject.NObject.NField.NEffect.BulletRoot root = this.LogicObject.Root;
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = this.LogicObject.Visual;

            this._fromPosition = visual.Anim.Resource.Value.transform.position;

            this._fromOffset = Vector3.zero;         // 절대위치로수정.

			NGameObject.NObject.NField.Agent agent = visual.Context.Agent;
			if (false == Common.CheckAgent(agent))
			{
				return false;
			}

            this._fromOffset = visual.Anim.Resource.Value.transform.position - agent.gameObject.transform.position;

            // A positive width gives a fixed end point maxWidth away along one axis. Example:
            // horizontal, facing right, width 500 and DefaultShotAngle 30 gives (500,0,0) rotated
            // 30 degrees, then shifted by the start position, then moved back by the source
            // actor's Width.
            if (0 < root.ToTargetFrontMaxWidth)
            {
                Vector3 eyeVec = Vector3.forward;

                float maxWidth = root.ToTargetFrontMaxWidth;
                if (root.Vertical)
                {
                    // 위쪽
                    if (root.VerticalUp)
                    {
                        eyeVec = Vector3.forward;
                        this._toPosition.y = maxWidth;
                    }
                    // 아래쪽
                    else
                    {
                        eyeVec = Vector3.back;
                        this._toPosition.y = -maxWidth;
                    }
                }
                else
                {
                    // 오른쪽의 경우.
                    if (visual.Context.Direction)
                    {
                        eyeVec = Vector3.forward;
                        this._toPosition.x = maxWidth;
                    }
                    // 왼쪽의 경우.
                    else
                    {
                        eyeVec = Vector3.back;
                        this._toPosition.x = -maxWidth;
                    }
                }

                // Up and right rotate about forward, down and left about back, so the same angle
                // bends both sides the same way on screen.
                Quaternion angle = Quaternion.AngleAxis(visual.Flyweight.DefaultShotAngle, eyeVec);
                this._toPosition = angle * this._toPosition;

                this._toPosition = this._toPosition + this._fromPosition;

                int nInnerValue = agent.LogicAgent.Property.Actor.Flyweight.Width;

				if (!root.Vertical)
				{
					if (visual.Context.Direction)
					{
						this._toPosition.x -= nInnerValue;
					}
					else
					{
						this._toPosition.x += nInnerValue;
					}
				}
            }
            else
            {
                // When targeting an agent, the end point is its position plus the hit offset, or
                // half the actor height when no offset is given.
                NGameObject.NObject.NField.Agent toAgent = root.ToAgentInfo.agent.Pair as NGameObject.NObject.NField.Agent;
				if (!Common.CheckAgent(toAgent))
				{
					return false;
				}

				this._toPosition = toAgent.transform.position;
                if (null != root.ToAgentInfo.hitOffset)
                {
                    this._toPosition.x += root.ToAgentInfo.hitOffset.RelativeX;
                    this._toPosition.y += root.ToAgentInfo.hitOffset.RelativeY;
                }
                else
                {
                    this._toPosition.y += toAgent.LogicAgent.Property.Actor.Flyweight.Height / 2;
                }
            }

            this._direction = true;

            // Adjust of 180 becomes -180 for leftward shots.
            if (this._fromPosition.x > this._toPosition.x)
            {
                this._direction = false;

                this._adjustDegree *= -1;
            }


            // 각도 구하기
            visual.Anim.Resource.Value.transform.localEulerAngles = new Vector3(0 , 0 , this.getAngle(_fromPosition.x, _fromPosition.y, _toPosition.x, _toPosition.y) + _adjustDegree );

            return true;
        }

        /// <summary>
        /// Returns the heading from the first point to the second in degrees, from -180 to 180.
        /// </summary>
        private float getAngle(float x1,  float y1, float x2, float y2) 
        {
            float dx = x2 - x1;
            float dy = y2 - y1;
 
            float rad = Mathf.Atan2(dy ,dx);
            float degree = rad * Mathf.Rad2Deg;    // 라디안 값을 각도로 환산

            return degree;   // 각도를 리턴합니다.
        }

        /// <summary>
        /// Nulling LogicObject after release makes repeated calls return early.
        /// </summary>
        public override void OnDestroy()
        {
            if( null == this.LogicObject )
                return;

            Common.UnloadAnim(LogicObject.Visual);
            Common.ReleaseHeavyEffect(LogicObject.Visual);

            this.LogicObject.Release();
            this.LogicObject = null;
        }
    }
}
