/*
 * Implements the grounded jump state, in which the agent walks along its terrain. UpdateBegin adds
 * no offset, and UpdateEnd walks the walker to baseX. For a non-AI agent whose walk hits a terrain
 * end point, it checks for landing on a neighbouring terrain. Failing that, it starts a fall that
 * keeps moving and moves the returned tick back to when the edge was reached. The normal path ends
 * by clearing second-jump state.
 */
using System;

using Logic.NPerform.NGame.NWorld;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NAction.NJump
{
    public class Land : IUpdater, IJump
    {
        public Land() { }

        /// <summary>
        /// Installs an empty Land record as the jump state, making walking the active jump
        /// behaviour.
        /// </summary>
        public static void Set(NGameObject.NObject.NField.NAgent.Action action)
        {
            var logicLand = Logic.NFeature.NProperty.NAction.NJump.Land.Create(null);
            action.SetJump(logicLand, NJump.Static.Land);   // error 방지를 위해 LogicAction.NAction.NJump 대신 상대 namespace 사용
        }

        public JumpAfter UpdateBegin(ulong tick, 
                                     NGameObject.NObject.NField.NAgent.Action action) 
        {
            // Walking comes entirely from the base state's x, so the jump part adds no offset.
            var after = new JumpAfter(tick, 
                                      0, 
                                      0,
                                      null);
            return after;
        }

        public ulong UpdateEnd(ulong beforeTick,
                               ulong tick,
                               NGameObject.NObject.NField.Agent agent,
                               NGameObject.NObject.NField.NAgent.Action action,
                               float baseX,
                               float baseY,
                               float jumpX,
                               float jumpY,
                               IJump nextState)
        {
            var logicLand = action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Land;
            float startX = action.Walker.Relative.x; // update 전 위치
            NPhysics.NMatrix.Output walkerOutput;
            NPhysics.NMatrix.Static.Command.Walk(action.Walker, baseX, out walkerOutput);
            var returnTick = tick;
            if (true == Common.IsAI(agent)) // AI 안에서 모두 처리
            {
                return returnTick;
            }
            if (walkerOutput.Status == NPhysics.NMatrix.EStatus.Enum.EndPoint)
            {
                // End-point handling continues only for one base type; for any other type this
                // update ends here without clearing second-jump state.
                if (2 != (int)action.BaseType)
                {
                    return returnTick;
                }
                int diff = (int)action.Walker.Relative.x;
                ushort terrainIndex;
                bool isLanding;

                // The walker is put into the air at the offset past the end point, then again at
                // its current x with the interpolated y difference; the landing result of the
                // second call is the one used.
                NPhysics.NMatrix.Static.Command.Air(action.Walker, (float)walkerOutput.endPointNextOffset, 0, true, out isLanding, out terrainIndex);
                NPhysics.NMatrix.Static.Command.Air(action.Walker, agent.ActionNew.Walker.Relative.x, agent.ActionNew.InterpolateDiffY, true, out isLanding, out terrainIndex);

                if (isLanding == true) // 지형에 착지한 경우
                {
                    var terrain = NPhysics.NMatrix.Static.Map.Get(terrainIndex);
                    if (terrain == null)
                    {
                        UnityEngine.Debug.Log("ChangeTerrain : Wrong Terrain Index : " + terrainIndex);
                        return tick;
                    }

                    // On landing, the walker and stock switch to the new terrain, while the base
                    // and jump states are left as they were.
                    action.Walker.Terrain = terrain;
                    action.Stock.Terrain = Logic.NFeature.NProperty.NAction.Terrain.Create(terrain.Index,
                                                                                           tick);

                    if (false == Common.IsAI(agent))
                    {
                        // The rising effect is hidden only if it exists.
                        var nextEffect = agent.transform.FindChild("VerticalUp");
                        if (null != nextEffect)
                        {
                            nextEffect.gameObject.SetActive(false);
                        }
                        CN_Land.Send(terrainIndex,
                                     (int)action.Walker.Relative.x,
                                     action.Stock.Base.Direction,
                                     action.LastUpdateTick);

                    }
                }
                else  // 끊겨져 있어서 떨어지는 경우
                {
                    #region Fall 결정
                    // 끊겨진 곳 도착 잔여 시간 계산
                    ulong elapsed = tick - beforeTick;
                    // These measure how far the requested walk would go from the start versus how
                    // far the walker actually got before the edge.
                    float baseXFromMove = Mathf.Abs(startX - baseX);
                    float nodeXFromMove = Mathf.Abs(startX - agent.ActionNew.Walker.Relative.x);
                    ulong wasteOffsetTime = 0;
                    // The uint cast drops fractions, so a requested walk under one unit leaves
                    // wasteOffsetTime at 0 and the tick moves back by the whole elapsed time.
                    if (0 < (uint)baseXFromMove)
                    {
                        // The time spent reaching the edge is scaled by distance: elapsed 100,
                        // requested 40 and reached 10 give 25.
                        wasteOffsetTime = elapsed * (uint)nodeXFromMove / (uint)baseXFromMove;
                    }

                    // 도착 잔여 시간 계산
                    tick -= (elapsed - wasteOffsetTime);

                    // With the example above, beforeTick 1000 and tick 1100 become 1025, the
                    // moment the edge was reached, and that is the tick returned to the caller.
                    int fallSpeed = agent.LogicAgent.Property.Battler.Result.FallSpeed;
                    // The fall keeps moving from the end-point offset, using the battler's fall
                    // speed and the current interpolated y difference.
                    Action.SetFall(agent, fallSpeed, 0, agent.ActionNew.InterpolateDiffY, true, walkerOutput.endPointNextOffset, false, 0, 0,
                        true, 0);

                    // The message carries diff, the x captured before the air checks.
                    CN_FallWithMove.Send(diff,
                                         walkerOutput.endPointNextOffset,
                                         action.Stock.Base.Direction,
                                         action.LastUpdateTick);
                    #endregion
                }
                // The interpolated y difference has been used by the air check and the fall, so it
                // is reset.
                agent.ActionNew.InterpolateDiffY = 0;
            }
            // Second-jump state is cleared after a normal walk step; the early returns above skip
            // this.
            NGameObject.NObject.Static.Instance.Field.SecondJump.Clear();
            return tick;
        }
    }
}
