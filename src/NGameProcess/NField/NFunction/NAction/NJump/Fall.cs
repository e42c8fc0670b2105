/*
 * Implements falling as a jump state. Set builds a logic Fall record from the start tick, height,
 * speed, move and stay options plus an extra y offset, and installs it with Static.Fall.
 * UpdateBegin turns elapsed time into the current height: it is held during the stay time, then
 * drops linearly at Speed, with an optional cosine ease at the start. UpdateEnd applies that
 * height through the physics Air command. A landing switches the jump to Land, possibly sets a
 * stand and adopts the new terrain; for a non-AI agent it also reports the landing and can trigger
 * a trampoline bounce. A Fall passed as the next state restarts the fall from the current height.
 */
using System;

using Logic.NFeature.NProperty.NAction.NJump;
using Logic.NPerform.NGame.NWorld;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NAction.NJump
{
    public class Fall : IUpdater, IJump
    {
        public Fall() { }
        
        public static void Set(NGameObject.NObject.NField.NAgent.Action action, 
                               ulong tick,
                               int offset,
                               int speed,
                               int height,
                               int interpolateDiffY,
                               bool withMove,
                               int withMoveFromOffset,
                               bool withSecondJump,
                               int effectIndex,
                               int afterFallSpeed,
                               bool useAccel,
                               uint stayTimeLength)
        {
            // The eighth Create argument is fixed to false rather than taken from a parameter, and
            // interpolateDiffY is set on the record separately below.
            var logicFall = Logic.NFeature.NProperty.NAction.NJump.Fall.Create(tick,
                                                                                offset,
                                                                                speed,
                                                                                height,
                                                                                withMove,
                                                                                withMoveFromOffset,
                                                                                stayTimeLength,
                                                                                false,
                                                                                withSecondJump,
                                                                                effectIndex,
                                                                                afterFallSpeed,
                                                                                useAccel);
            // UpdateBegin adds this offset to every height it returns.
            logicFall.InterpolateDiffY = interpolateDiffY;
            action.SetJump(logicFall, 
                            Static.Fall);
        }

        #region UpdateBegin
        public JumpAfter UpdateBegin(ulong tick, 
                                       NGameObject.NObject.NField.NAgent.Action action)
        {
            var logicFall = action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Fall;

            // StayTime 이내인 경우 변하지 않음
            if (tick <= logicFall.FromTick + logicFall.StayTimeLength)
            {
                // Falling changes only height, so the x offset is 0.
                var tempAfter = new JumpAfter(tick, 
                                              0, 
                                              logicFall.Height + logicFall.InterpolateDiffY,
                                              null);
                return tempAfter;
            }
            //StayTime이 방금 지났으면 시간을 보정해줘서 정확한 값을 구하게 함.
            var elapsed = tick - logicFall.FromTick - logicFall.StayTimeLength;

            // Example: FromTick 1000, StayTimeLength 200 and tick 1500 give an elapsed time of
            // 300; at Speed 500 the drop is 300 * 500 / 1000, which is 150, so move is Height -
            // 150.
            int speed = logicFall.Speed;
            // elapsed(msec) 시간동안 speed(m/s)로 움직인 높이
            int move = (int)elapsed * speed / 1000;
            // 주어진 높이에서 움직인 높이만큼 내려간 위치
            move = logicFall.Height - move;

            // 가속도 사용인가
            if (true == logicFall.UseAccel)
            {
                // 가속도 가속가능거리(cm)
                int accelDistance = 320;
                // 가속이 가능한 최대 시간
                int accelHighDistanceMax = accelDistance * 1000 / speed;

                // 가속도(앞에 -가 붙은 상태) + 주어진 높이 만큼 반영
                // 높이가 값의 변화가 아니라 시간에 따른 sin값으로 변경
                if (elapsed < (ulong)accelHighDistanceMax)
                {
                    // Speed must be nonzero when UseAccel is set, because it divides the accel
                    // window. The elapsed share of that window maps by integer division to 0 to 90
                    // degrees, and the height is Height - 320 + 320 * cos(angle); the variable
                    // named sin holds the cosine. Example: speed 640 gives a 500-tick window, and
                    // elapsed 250 gives 45 degrees, so cos is about 0.707 and move is Height - 94.
                    // At the window's end the result is about Height - 320, which joins the linear
                    // drop.
                    var half = (float)(elapsed * 90 / (ulong)accelHighDistanceMax);
                    half = half * UnityEngine.Mathf.PI / 180f;
                    var sin = UnityEngine.Mathf.Cos(half);
                    var temp = (int)(accelDistance * sin);
                    temp -= accelDistance;
                    temp += logicFall.Height;
                    move = temp;
                }
            }

            //전에 Rise로 인한 현재위치 보정을 여기서 해줌
            move += logicFall.InterpolateDiffY;

            var after = new JumpAfter(tick, 0, move, null);
            return after;
        }
        #endregion

        #region UpdateEnd
        public ulong UpdateEnd(ulong beforeTick, ulong tick, NGameObject.NObject.NField.Agent agent, NGameObject.NObject.NField.NAgent.Action action, float baseX, float baseY, float jumpX, float jumpY, IJump nextState)
        {
            var logicFall = action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Fall;
            bool isFallWithMove = false;
            bool isLanding = false;
            ushort terrainIndex = 0;
            //jumpY는 높이 변화량, jumpX는 버리는 값
            NPhysics.NMatrix.Static.Command.Air(action.Walker, baseX, jumpY, isFallWithMove, out isLanding, out terrainIndex);

            // 착지
            if (true == isLanding)
            {
                // On landing, the fall speed is kept for a possible trampoline rise and the jump
                // becomes Land; the base becomes a stand only if it is active.
                int fallSpeed = logicFall.Speed;

                bool fallWithMove = action.Stock.Base.LookDirection;
                //jump를 Land로 변경
                var logicJump = Logic.NFeature.NProperty.NAction.NJump.Land.Create(null);     
                action.SetJump(logicJump, Static.Land);

                if (action.Stock.Base.IsActive)
                {
                    NBase.Stand.Set(action, tick, (int)action.Walker.Relative.x, fallWithMove, 0);
                }

                //지형 변경
                var terrain = NPhysics.NMatrix.Static.Map.Get(terrainIndex);
                // With an unknown terrain index the jump is already Land, but the walker keeps its
                // old terrain.
                if (terrain == null)
                {
                    UnityEngine.Debug.Log("ChangeTerrain : Wrong Terrain Index : " + terrainIndex);
                    return tick;
                }
                action.Walker.Terrain = terrain;
                action.Walker.SkipLandCell = null;
                action.Stock.Terrain = Logic.NFeature.NProperty.NAction.Terrain.Create(terrainIndex, tick);

                // Only a non-AI agent hides the rising effect, clears second-jump state and sends
                // the landing.
                if (false == Common.IsAI(agent))
                {
                    var effect = agent.Resource.transform.FindChild("VerticalUp");
                    effect.gameObject.SetActive(false);
                    NGameObject.NObject.Static.Instance.Field.SecondJump.Clear();
                    CN_Land.Send((ushort)terrainIndex,
                                 (int)action.Walker.Relative.x,
                                 fallWithMove,
                                 action.LastUpdateTick);

                    // The trampoline is read from the field's PC rather than from agent. If one is
                    // set, the landing becomes a new rise at its speed and height. The entry
                    // direction speed is raised by the trampoline's direction speed, and the
                    // bounce is reported.
                    if (null != NGameObject.NObject.Static.Instance.Field.PC.trampoline)
                    {
                        var trampolineFlyweight = NGameObject.NObject.Static.Instance.Field.PC.trampoline.Flyweight;
                        var enterDirection = NGameObject.NObject.Static.Instance.Field.PC.trampoline.EnterDirection;
                        var enterDirectionSpeed = NGameObject.NObject.Static.Instance.Field.PC.trampoline.EnterDirectionSpeed;

                        Action.SetRise(agent,
                                       trampolineFlyweight.Type.Flyweight.RiseSpeed.Value,
                                       trampolineFlyweight.Type.Flyweight.JumpHeight.Value,
                                       fallSpeed);

                        Action.SetMoveDirection(agent,
                                                enterDirection,
                                                enterDirectionSpeed + trampolineFlyweight.Type.Flyweight.DirectionSpeed.Value,
                                                fallWithMove);

                        CN_TrampolineJump.Send((int)action.Walker.Relative.x,
                                                    enterDirection,
                                                    enterDirectionSpeed,
                                                    trampolineFlyweight.Index.Value,
                                                    action.LastUpdateTick);
                    }
                }

                return tick;
            }

            // When the agent has not landed and no next state is given, the fall simply continues.
            if (nextState == null)
            {
                return tick;
            }

            // A Fall passed as the next state restarts the fall at the record's after-fall speed
            // from the current jump height, with no acceleration and no stay time.
            if (Static.Fall == nextState)
            {
                Fall.Set(action,
                         tick,
                         logicFall.FromOffset,
                         logicFall.AfterFallSpeed,
                         (int)action.Walker.Relative.jumpY,
                         0,
                         false,
                         0,
                         false,
                         0,
                         666,
                         false,
                         0);
            }

            return tick;
        }
        #endregion
    }
}
