/*
 * Runs the rising phase of a jump. The rise data is kept in action.Stock.Jump. UpdateBegin turns
 * the elapsed ticks into a height along a sine ease-out curve, and names Fall as the next state
 * once the peak time, plus any stay time, has passed. UpdateEnd checks whether the walker has
 * reached terrain: if so it switches to Land, and to Stand when the base state is active, and
 * records the terrain; otherwise it starts Fall from the peak when Fall is the next state. The
 * handler keeps no per-action state, so one shared instance serves every action.
 */
using System;
using NGameObject.NObject.NField.NAgent;
using Logic.NFeature.NProperty.NAction.NJump;
using NPhysics.NMatrix;
using UnityEngine;
using Logic.NPerform.NGame.NWorld;

namespace NGameProcess.NField.NFunction.NAction.NJump
{
    public class Rise : IUpdater , IJump
    {
        public Rise() { }
        /// <summary>
        /// Builds the rise data with the trailing arguments fixed at false, 0 and -1, then installs
        /// it with the shared Rise handler so that later updates of this action run through this
        /// class.
        /// </summary>
        public static void Set(NGameObject.NObject.NField.NAgent.Action action, ulong tick,
            int offset, int speed, int height, int baseHeight, int effectIndex,
            bool downJump, int afterFallSpeed)
        {
            Logic.NFeature.NProperty.NAction.NJump.Rise oRise = Logic.NFeature.NProperty.NAction.NJump.Rise.Create(tick,
                offset, speed, height, baseHeight, effectIndex, downJump, afterFallSpeed, false, 0, -1);
            action.SetJump(oRise, Static.Rise);
        }
        public JumpAfter UpdateBegin(ulong tick, NGameObject.NObject.NField.NAgent.Action action)
        {
            Logic.NFeature.NProperty.NAction.NJump.Rise oRise =
                action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Rise;
            // Until the rise starts, the body stays at its base height.
            if (tick <= oRise.FromTick)
            {
                return new JumpAfter(tick, 0f, oRise.BaseHeight);
            }

            // 考虑时间
            int speed = oRise.Speed;
            // Duration of the rise: a height of 200 at speed 400 gives 200*1000/400 = 500; a
            // negative height uses its magnitude.
            int timeLength = (int)Math.Abs(oRise.Height) * 1000 / speed;
            uint stayTime = (uint)oRise.FromTick + (uint)timeLength;
            if (stayTime <= tick)
            {
                // With a stay time, the body holds at the peak until FromTick + StayTimeLength,
                // and the hand-over to Fall is then pushed back by that length.
                if (oRise.StayTimeLength > 0)
                {
                    uint fanchor = (uint)oRise.FromTick + (uint)oRise.StayTimeLength;
                    if (fanchor > tick)
                    {
                        return new JumpAfter(tick, 0f, oRise.BaseHeight + oRise.Height);
                    }
                    stayTime += (uint)oRise.StayTimeLength;
                }
                // Peak reached: the result carries the peak tick and peak height and names Fall as
                // the next state.
                return new JumpAfter(stayTime, 0f, oRise.BaseHeight + oRise.Height, Static.Fall);
            }

            ulong tickOffset = tick - oRise.FromTick;
            // Maps progress to 0–90 degrees, truncated by the integer division before the cast.
            // For example, 250 of 500 ticks gives 45 degrees and a sine of 0.707, so a height of
            // 200 adds 141 to the base height. The climb is fast at first and slows near the peak.
            float alpha = (float)(tickOffset * (ulong)(90u) / (uint)timeLength);
            alpha = alpha * Mathf.PI / 180;
            alpha = Mathf.Sin(alpha);
            int diffHeight = (int)((float)oRise.Height * alpha);
            diffHeight += oRise.BaseHeight;
            return new JumpAfter(tick, 0f, diffHeight);
        }
        public ulong UpdateEnd(
            ulong beforeTick, ulong tick,
            NGameObject.NObject.NField.Agent agent, NGameObject.NObject.NField.NAgent.Action action,
            float baseX, float baseY,
            float jumpX, float jumpY,
            IJump nextState)
        {
            Logic.NFeature.NProperty.NAction.NJump.Rise oRise =
                action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Rise;

            // 1. 能否进入地面
            bool enter; ushort index;
            // The exact-equal check is requested only when the rise began at height zero.
            bool checkEquals = true;
            if(oRise.BaseHeight != 0)
                checkEquals = false;
            // Tests the base X together with the jump Y; enter and index report whether the walker
            // lands and on which terrain index.
            NPhysics.NMatrix.Static.Command.Air(action.Walker, baseX, jumpY, checkEquals, out enter, out index);
            if (enter)
            {
                // The look direction is read before the state changes, and is reused for Stand and
                // for the land message.
                bool previewDirection = action.LookDirection;
                // Occasion : End > Land;
                Logic.NFeature.NProperty.NAction.NJump.Land oLand =
                    Logic.NFeature.NProperty.NAction.NJump.Land.Create(null);

                action.SetJump(oLand, Static.Land);
                if(action.Stock.Base.IsActive)
                    NGameProcess.NField.NFunction.NAction.NBase.Stand.Set(action, tick, 
                        (int)action.Walker.Relative.x, previewDirection, 0);
                NPhysics.NMatrix.Terrain terrain = NPhysics.NMatrix.Static.Map.Get(index);
                // A bad index is logged and the landing stops here.
                if (terrain == null)
                {
                    Debug.Log("ChangeTerrain : Wrong Terrain Index : " + index);
                    return tick;
                }
                action.Walker.Terrain = terrain;
                action.Stock.Terrain = Logic.NFeature.NProperty.NAction.Terrain.Create(
                terrain.Index, tick);
                action.Walker.SkipLandCell = null;
                // Only non-AI agents hide the VerticalUp child, clear the second-jump state and
                // send the land message.
                if (!Common.IsAI(agent))
                {
                    // verticalUp
                    Transform verticalUp = agent.Resource.transform.FindChild("VerticalUp");
                    verticalUp.gameObject.SetActive(false);
                    NGameObject.NObject.Static.Instance.Field.SecondJump.Clear();

                    // protocol send : N_KO_BATTLE_LAND
                    CN_Land.Send(index, (int)action.Walker.Relative.x,
                        previewDirection, action.LastUpdateTick);
                }
                return tick;
            }
            if (nextState == null)
            {
                return tick;
            }
            // Fall continues from the peak height at the offset where the rise began, with
            // AfterFallSpeed passed as its second timing argument.
            if (Static.Fall == nextState)
            {
                int splayTime = oRise.AfterFallSpeed;
                int sfromHeight = oRise.BaseHeight + oRise.Height;
                Fall.Set(action, tick, oRise.FromOffset, splayTime, sfromHeight, 0,
                    false ,
                    0,
                    false, // 需要改变方向?
                    0,  // 方向
                    666, // 1.5倍抛物线 再调高点y值调引力有限果 -> 调解跳跃速度
                    true, // 下降的时候是否执行左右键移动状态
                    0u);
            }
            return tick;
        }
    }
}
