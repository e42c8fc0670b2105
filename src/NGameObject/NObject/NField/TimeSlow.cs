/*
 * Runs a slow-motion period. Enable records a time scale, a starting fake tick and an end tick,
 * and starts a full-screen finish effect built from 24 texture frames; Disable stops and hides
 * that effect and restores a scale of 1. While the period is active, UpdateTick advances two fake
 * clocks by the frame time multiplied by timeScale, in milliseconds. Timeover compares the real
 * server tick with the end tick and does not depend on Active.
 */
using system = System;

namespace NGameObject.NObject.NField
{
    public class TimeSlow
    {
        bool active = false;
        float timeScale = 1.0f;
        ulong fakeTick;
        ulong endTick = 0;
        int timeLength;
        int fakeEnvironmentTick;


        public TimeSlow()
        {
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  public.
        ///////////////////////////////////////////////////////////////////////////////////////
        public float TimeScale { get { return this.timeScale; } }
        public ulong FakeTick { get { return this.fakeTick; } }
        public int FakeEnvironmentTick { get { return this.fakeEnvironmentTick; } }
        public bool Timeover
        {   
            get
            {
                if (Logic.Static.Entity.ServerTick >= this.endTick)
                    return true;
                return false;
            }
        }
        public bool Active { get { return this.active; } }

        public void Enable(float timeScale, ulong fromTick, int timeLength)
        {
            // A call to Enable while already active is ignored, so the scale and end tick from the
            // first call stay in force.
            if (this.active)
                return;

            this.active = true;
            this.timeScale = timeScale;

            this.fakeTick = fromTick;
            // Environment.TickCount counts milliseconds, which matches the scaled millisecond
            // delta that UpdateTick adds.
            this.fakeEnvironmentTick = global::System.Environment.TickCount;
            // Example: fromTick 10000 and timeLength 3000 give endTick 13000, and Timeover turns
            // true once ServerTick reaches 13000.
            this.endTick = fromTick + (ulong)timeLength;

            this.timeLength = timeLength;

            //! 연출 이펙트
            {
                Static.Instance.Field.MainInterface.Control.FinishEffect.gameObject.SetActive(true);

                var effectFlyweightList = new system::Collections.Generic.List<NBase.NObject.NFlyweight.Asset>();
                var controls = Static.Instance.Field.MainInterface.Control;
                // Width is twice the absolute local x of the left-bottom anchor, and height is
                // twice the absolute local y of the right-top anchor.
                var worldSize = new UnityEngine.Vector2(
                    UnityEngine.Mathf.Abs(controls.LeftBottomAnchor.transform.localPosition.x) * 2.0f, 
                    UnityEngine.Mathf.Abs(controls.RightTopAnchor.transform.localPosition.y) * 2.0f);

                const int effectCount = 24;
                for (int i = 0, icount = effectCount; i < icount; i++)
                {
                    // Looks up texture codes EliteFlowEffect_0 through EliteFlowEffect_23, in
                    // order.
                    var textureCode = "EliteFlowEffect_" + i;
                    var textureFlyweight = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(textureCode);
                    effectFlyweightList.Add(textureFlyweight.AssetFlyweight);
                }
                // The length is converted from milliseconds to seconds; for example, 3000 becomes
                // 3.0.
                Static.Instance.Field.MainInterface.Control.FinishEffect.Play(effectFlyweightList, this.timeLength / 1000.0f, worldSize, 1);
            }
        }

        public void Disable()
        {
            if (this.active == false)
                return;

            Static.Instance.Field.MainInterface.Control.FinishEffect.Stop();
            Static.Instance.Field.MainInterface.Control.FinishEffect.gameObject.SetActive(false);

            this.active = false;
            // Only the active flag and the scale are reset; endTick and both fake clocks keep
            // their last values.
            this.timeScale = 1.0f;
        }

        public void UpdateTick()
        {
            if (false == this.active)
                return;
            // Example: deltaTime 0.016 with timeScale 0.5 adds 8 to each clock. The casts drop
            // fractions, so a very short frame can add 0.
            this.fakeTick += (ulong)(UnityEngine.Time.deltaTime * timeScale * 1000.0f);
            this.fakeEnvironmentTick += (int)(UnityEngine.Time.deltaTime * timeScale * 1000.0f);
        }
    }
}
