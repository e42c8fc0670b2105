/*
 * Drives a short-lived effect that starts near an agent, drifts away from it and fades out. Update
 * waits for the agent to be valid, for the server tick to reach the visual's tick and for the
 * animation and its sprite to load. On the first frame with a sprite it calls Init, which reads
 * lifetime, speed, scale range and position offsets from the root's flyweight. Each later frame
 * moves the effect along the agent-to-effect direction and lowers its alpha until the lifetime
 * runs out. Destroy restores alpha and scale before handing the object to Common.Destroy, and
 * OnDestroy unloads the animation and releases the logic object.
 */
namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
    using UnityEngine;
    using NBase;

    public class TraceEffect : ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.TraceEffect>
    {
        public TraceEffect() { }

        public override void Start()
        {
        }

        /// <summary>
        /// Default of 3 seconds, overwritten in Init by the flyweight LifeTime in milliseconds
        /// divided by 1000, so 1500 becomes 1.5 seconds.
        /// </summary>
        private float lifeTime = 3.0f;
        private float lifeCurTime;
        private float moveSpeed = 5.0f;
        /// <summary>
        /// Holds the resource's scale from before Init applies the random rate, so Destroy can put
        /// it back.
        /// </summary>
        private Vector3 localScale = Vector3.one;
        private EzPackedSprite packSprite;
        /// <summary>
        /// Set by Init and cleared by Destroy, so Init runs once per effect.
        /// </summary>
        private bool init = false;

        public override void Update()
        {
            if (null == this.LogicObject)
                return;

            NGameObject.NObject.NField.NEffect.TraceEffectRoot root = this.LogicObject.Root;
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = this.LogicObject.Visual;

            if (!Common.CheckAgent(root.Agent))
            {
                Destroy();
                return;
            }

            // The effect stays idle until the server tick reaches the tick stored on the visual.
            if (visual.Tick > Logic.Static.Entity.ServerTick)
                return;

            // A successful load still returns, so movement starts on a later frame; a failed load
            // removes the effect.
            if (null == visual.Anim)
            {
                if (!Common.LoadAnim(visual, LogicObject.GameObject, true))
                {
                    Destroy();
                }
                return;
            }

            if (null == visual.Anim.Sprite)
            {
                return;
            }

            // Init needs the loaded resource's transform, so it can only run after the sprite
            // check above.
            if (init == false)
            {
                Init();
            }

            Common.UpdateAnim(visual);

            lifeCurTime += Time.deltaTime;
            // Linear fade: with lifeTime 2 and lifeCurTime 0.5, alpha is 0.75. The clamp keeps it
            // at 0 once time passes the lifetime.
            float alpha = Mathf.Clamp01(1.0f - (lifeCurTime / lifeTime));

            Vector3 position = visual.Anim.Resource.Value.transform.position;
            // Normalizing makes moveSpeed units per second; if the effect sits exactly on the
            // agent, the zero vector gives no movement.
            Vector3 direction = position - root.Agent.transform.position;

            visual.Anim.Resource.Value.transform.position = position + direction.normalized * Time.deltaTime * moveSpeed;

            setAlpha(alpha);

            if (lifeCurTime >= lifeTime)
            {
                Destroy();
            }
        }

        private void Destroy()
        {
            if (null == LogicObject)
            {
                return;
            }

            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;

            init = false;

            // Alpha and scale are reset before Common.Destroy so the resource is not handed back
            // faded or rescaled.
            setAlpha(1.0f);
            if (null != visual.Anim && null != visual.Anim.Resource && null != visual.Anim.Resource.Value)
            {
                visual.Anim.Resource.Value.transform.localScale = localScale;
            }

            Common.Destroy(LogicObject.GameObject, visual);
        }

        public override void OnDestroy()
        {
            if (null == LogicObject)
            {
                return;
            }

            // Runs whatever path ended the effect; nulling LogicObject makes a second call return
            // early.
            Common.UnloadAnim(LogicObject.Visual);

            LogicObject.Release();
            LogicObject = null;
        }

        private void Init()
        {
            NGameObject.NObject.NField.NEffect.TraceEffectRoot root = this.LogicObject.Root;
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = this.LogicObject.Visual;

            init = true;

            lifeTime = root.Flyweight.LifeTime / 1000.0f;
            lifeCurTime = 0.0f;
            moveSpeed = root.Flyweight.MoveSpeed;

            localScale = visual.Anim.Resource.Value.transform.localScale;

            // Flyweight values are percentages: 80 and 120 give a scale rate between 0.8 and 1.2.
            float rateMin = root.Flyweight.RandomScaleMin / 100.0f;
            float rateMax = root.Flyweight.RandomScaleMax / 100.0f;
            float rate = Random.Range(rateMin, rateMax);

            Vector3 elePos = visual.Anim.Resource.Value.transform.position;
            // The spawn centre is pushed CreateRadius along the resource's forward axis.
            Vector3 eleCenPos = elePos + visual.Anim.Resource.Value.transform.forward * root.Flyweight.CreateRadius;

            // Integer Random.Range excludes its maximum, so an offset of 3 yields -3 to 2; an
            // offset of 0 yields 0.
            int nRandX = Random.Range(-root.Flyweight.RandomPosOffSetX, root.Flyweight.RandomPosOffSetX);
            int nRandY = Random.Range(-root.Flyweight.RandomPosOffSetY, root.Flyweight.RandomPosOffSetY);
            visual.Anim.Resource.Value.transform.position = eleCenPos + new Vector3(nRandX, nRandY, 0.0f);
            visual.Anim.Resource.Value.transform.localScale = localScale * rate;

            // May be null, in which case setAlpha does nothing.
            packSprite = visual.Anim.Resource.Value.GetComponent<EzPackedSprite>();

            visual.Anim.Resource.Value.SetActive(true);
        }

        private void setAlpha(float alpha)
        {
            if (null == packSprite)
            {
                return;
            }

            var color = packSprite.color;
            color.a = alpha;

            packSprite.SetColor(color);
        }
    }
}
