/*
 * Handles climbing as a jump state. UpdateBegin returns no offset, and UpdateEnd moves the walker
 * vertically to baseY with the physics Climb command. For a non-AI agent, reaching an end point
 * after climbing upward tries to land it on a land cell. Reaching an end point after moving
 * downward sets it standing and falling. Either way the matching message is sent when it applies,
 * the climb effects are hidden and the interpolated y difference is cleared.
 */
using System;

using Logic.NPerform.NGame.NWorld;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NAction.NJump
{
    public class Climb : IUpdater, IJump
    {
        public Climb() { }

        /// <summary>
        /// The tick is not used; the climb record carries no data and only binds Static.Climb as
        /// the jump updater.
        /// </summary>
        public static void Set(NGameObject.NObject.NField.NAgent.Action action,
                               ulong tick)
        {
            var logicJump = Logic.NFeature.NProperty.NAction.NJump.Climb.Create(null);
            action.SetJump(logicJump, Static.Climb);
        }
        
        public JumpAfter UpdateBegin(ulong tick, 
                                     NGameObject.NObject.NField.NAgent.Action action)
        {
            // Climb motion comes entirely from the base state's y, so the jump part contributes no
            // offset.
            var after = new JumpAfter(tick, 0, 0, null);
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
            // The y before climbing is kept so that, at an end point, upward movement can be told
            // from downward movement.
            var oldY = action.Walker.Relative.y;
            NPhysics.NMatrix.Output walkerOutput;
            NPhysics.NMatrix.Static.Command.Climb(agent.ActionNew.Walker, baseY, out walkerOutput);
            var returnTick = tick;
            // AI agents stop after the physics step, so the end-point handling below applies only
            // to other agents.
            if (true == Common.IsAI(agent))
            {
                return returnTick;
            }
            // Mid-climb updates only move the walker; the handling below runs when the climb
            // command reports an end point.
            if (walkerOutput.Status == NPhysics.NMatrix.EStatus.Enum.EndPoint)
            {
                // 끝점에 도달 시 내려온 것인지 올라온 것인지 구분하기위해 조건을 나눈다
                if (oldY < baseY)
                {
                    var isLandCell = false;

                    // 이동할때 보정된 오차로 인해 착지가 되지 않을 수 있으므로 처음 캐릭터가 착지했었던 cell 보다 한칸 위에 있는지 확인
                    var cell = NPhysics.NMatrix.Static.Command.SearchLandCell(agent.ActionNew.Walker.Absolute.x, agent.ActionNew.Walker.Absolute.y);
                    // Only a cell of the Land type counts as a landing; any other cell found here
                    // is ignored.
                    if (cell != null && cell.Type == Cell.EType.Land)
                    {
                        isLandCell = true;
                        NGameProcess.NField.NFunction.Common.InitializeAction(agent,
                                                                              agent.ActionNew.IsDead,
                                                                              cell.Terrain,
                                                                              (int)agent.ActionNew.Walker.Absolute.x,
                                                                              true);
                    }
                    else
                    {
                        // 착지되지 않았을 시, 초기 시작한 자리의 한칸 위를 확인
                        cell = NPhysics.NMatrix.Static.Command.SearchLandCell(agent.ActionNew.Walker.Absolute.x, walkerOutput.endPointNextOffset);
                        if(cell != null && cell.Type == Cell.EType.Land)
                        {
                            isLandCell = true;
                            NGameProcess.NField.NFunction.Common.InitializeAction(agent,
                                                                                  agent.ActionNew.IsDead,
                                                                                  cell.Terrain,
                                                                                  (int)agent.ActionNew.Walker.Absolute.x,
                                                                                  true);
                        }
                    }

                    // The land message is sent only when one of the two searches found a land
                    // cell; otherwise no action state is changed.
                    if(isLandCell)
                    {
                        CN_Land.Send(cell.Terrain.Index,
                                    (int)agent.ActionNew.Walker.Absolute.x,
                                    agent.ActionNew.Stock.Base.Direction,
                                    agent.ActionNew.LastUpdateTick);
                    }
                }
                else
                {
                    // At the lower end the agent stands and then falls at the battler's fall
                    // speed, starting from the current interpolated y difference. The fall message
                    // carries the walker's absolute y.
                    int speed = agent.LogicAgent.Property.Battler.Result.FallSpeed;
                    Action.SetStand(agent, false, 0);
                    Action.SetFall(agent, speed, 0, agent.ActionNew.InterpolateDiffY, false, 0, false, 0, 0, true, 0);
                    CN_Fall.Send((int)agent.ActionNew.Walker.Absolute.y,
                                 agent.ActionNew.Stock.Base.Direction,
                                 agent.ActionNew.LastUpdateTick);
                }

                // Effect 비활성화
                var effect = agent.Resource.transform.FindChild("VerticalUp");
                // Both directional climb effects are switched off, whichever way the climb went.
                effect.gameObject.SetActive(false);
                effect = agent.Resource.transform.FindChild("VerticalDown");
                effect.gameObject.SetActive(false);
                // The offset is cleared after the fall set-up has used it, so later states start
                // without it.
                agent.ActionNew.InterpolateDiffY = 0;
            }

            return returnTick;
        } 
    }
}
