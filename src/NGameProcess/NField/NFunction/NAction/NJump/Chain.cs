/*
 * Drives a chained jump: a straight-line flight from (FromX, FromY) to (ToX, ToY) between FromTick
 * and ToTick, optionally followed by a horizontal slide of AfterSlideDistance at AfterSlideSpeed.
 * UpdateBegin computes the target position for a tick, and UpdateEnd applies it to the walker.
 * Before ToTick the walker flies. On first arrival it searches for a landing cell and either
 * starts falling or snaps onto that terrain. Afterwards it walks the slide and finally stands and
 * lands. The ArriveTo flag on the logic record is shared by both methods and marks whether arrival
 * has been handled.
 */
using System;

using NPhysics.NMatrix;
using Logic.NFeature.NProperty.NAction.NJump;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using Logic.NPerform.NGame.NWorld;

namespace NGameProcess.NField.NFunction.NAction.NJump
{
    public class Chain : IUpdater, IJump
    {
        public Chain() { }

        /// <summary>
        /// Builds the logic Chain record from the endpoints and the post-jump slide and fall
        /// settings, then installs it with Static.Chain; the walker itself is not moved here.
        /// </summary>
        public static void Set(NGameObject.NObject.NField.NAgent.Action action,
                               ulong fromTick,
                               int fromX,
                               int fromY,
                               ulong toTick,
                               int toX,
                               int toY,
                               int afterSlideDistance,
                               int afterSlideSpeed,
                               int afterFallSpeed)
        {
            var logicJump = Logic.NFeature.NProperty.NAction.NJump.Chain.Create(fromTick,
                                                                                fromX,
                                                                                fromY,
                                                                                toTick,
                                                                                toX,
                                                                                toY,
                                                                                afterSlideDistance,
                                                                                afterSlideSpeed,
                                                                                afterFallSpeed);
            action.SetJump(logicJump,
                           Static.Chain);
        }

        public JumpAfter UpdateBegin(ulong tick,
                                     NGameObject.NObject.NField.NAgent.Action action)
        {
            var logicChain = action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Chain;
            // At or before the start tick the agent is held at the start point.
            if (tick <= logicChain.FromTick)
            {
                var after = new JumpAfter(tick,
                                          logicChain.FromX,
                                          logicChain.FromY,
                                          null);
                return after;
            }

            if (tick < logicChain.ToTick)
            {
                // Guards against a zero or negative flight window, so the interpolation below
                // never divides by zero.
                if (logicChain.ToTick <= logicChain.FromTick)
                {
                    var after = new JumpAfter(tick,
                                              logicChain.ToX,
                                              logicChain.ToY,
                                              null);
                    return after;
                }

                var jumpElapsed = tick - logicChain.FromTick;
                var jumpRequired = logicChain.ToTick - logicChain.FromTick;
                // Linear interpolation: FromX 0, ToX 300, FromTick 1000, ToTick 1600 and tick 1200
                // give 0 + 300 * 200 / 600, which is 100; y is done the same way.
                var jumpX = logicChain.FromX + ((logicChain.ToX - logicChain.FromX) * (float)jumpElapsed / (float)jumpRequired);
                var jumpY = logicChain.FromY + ((logicChain.ToY - logicChain.FromY) * (float)jumpElapsed / (float)jumpRequired);
                var after2 = new JumpAfter(tick,
                                           jumpX,
                                           jumpY,
                                           null);
                return after2;
            }

            // Exactly at ToTick, or when the slide distance or speed is not positive, the landing
            // point is returned with the tick clamped to ToTick.
            if (tick == logicChain.ToTick || (0 >= logicChain.AfterSlideDistance || 0 >= logicChain.AfterSlideSpeed))
            {
                var after = new JumpAfter(logicChain.ToTick,
                                          logicChain.ToX,
                                          logicChain.ToY,
                                          null);
                return after;
            }

            // The slide continues in the flight's horizontal direction; equal start and end x
            // count as moving toward decreasing x.
            var fromSignDirection = ((logicChain.FromX < logicChain.ToX) ? (1) : (-1));

            // Slide end tick: a distance of 150 at speed 300 lasts 150 * 1000 / 300, which is 500
            // ticks after ToTick.
            var slideToTick = logicChain.ToTick + (ulong)(logicChain.AfterSlideDistance * 1000 / logicChain.AfterSlideSpeed);

            // Once UpdateEnd has handled arrival, the slide continues from the walker's current x
            // and last update tick. Before that, it is measured from the landing point and ToTick.
            var slideTickFromX = action.Walker.Relative.x;
            ulong slideTickFrom = action.LastUpdateTick;
            if(false == logicChain.ArriveTo)
            {
                slideTickFromX = logicChain.ToX;
                slideTickFrom = logicChain.ToTick;
            }
            // The slide never starts earlier than ToTick.
            if(slideTickFrom < logicChain.ToTick)
            {
                slideTickFrom = logicChain.ToTick;
            }

            // Ticks past the slide end are capped, so the slide stops at its full distance.
            var slideTickTo = tick;
            if (slideTickTo > slideToTick)
            {
                slideTickTo = slideToTick;
            }
            var slideTickElapsed = (int)(slideTickTo - slideTickFrom);

            // Example: 200 ticks at speed 300 add 60 in the flight direction; y is returned as 0
            // because the slide is horizontal.
            var slideRequiredDistance = slideTickElapsed * logicChain.AfterSlideSpeed / (float)1000;
            var slideX = slideTickFromX + (slideRequiredDistance * fromSignDirection);

            // The returned tick is the capped slide tick, which can be earlier than the requested
            // tick.
            var after3 = new JumpAfter(slideTickTo,
                                       slideX,
                                       0,
                                       null);
            return after3;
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
            var logicChain = action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Chain;

            // During the flight the walker is placed straight at the interpolated point, with no
            // terrain checks.
            if (tick < logicChain.ToTick)
            {
                NPhysics.NMatrix.Static.Command.Fly(action.Walker, jumpX, jumpY);
                return tick;
            }

            // Facing follows the flight: true when it moves toward increasing x.
            var fromSignDirection = ((logicChain.FromX < logicChain.ToX) ? (true) : (false));

            // The first call at or after ToTick marks arrival once, so later calls skip straight
            // to walking the slide.
            if(false == logicChain.ArriveTo)
            {
                logicChain.ArriveTo = true;
                var toCell = NPhysics.NMatrix.Static.Command.SearchLandCell(logicChain.ToX, logicChain.ToY);
                // With no land cell at the target, the walker's position is revised and a fall
                // starts from the current jump height. The base state becomes a slide, or a stand
                // when the slide speed is not positive, dated back to ToTick, and ToTick is
                // returned as the processed tick.
                if (null == toCell)
                {
                    NPhysics.NMatrix.Static.Command.ReviseRelative(action.Walker);
                    Fall.Set(action, tick, 0/*fromOffset*/, logicChain.AfterFallSpeed, (int)action.Walker.Relative.jumpY, 0, false/*withMove*/, 0, false, 0, 0, true, 0);
                    if (0 < logicChain.AfterSlideSpeed)
                    {
                        NBase.MoveDirection.Set(action, logicChain.ToTick, logicChain.ToX, fromSignDirection, logicChain.AfterSlideSpeed, fromSignDirection);
                    }
                    else
                    {
                        NBase.Stand.Set(action, logicChain.ToTick, logicChain.ToX, fromSignDirection, 0);
                    }
                    return logicChain.ToTick;
                }
                else
                {
                    // With a land cell present, the walker and stock take its terrain and the
                    // walker is reset onto it at ToX before walking.
                    action.Walker.Terrain = toCell.Terrain;
                    action.Stock.Terrain = Logic.NFeature.NProperty.NAction.Terrain.Create(toCell.Terrain.Index, tick);
                    int skipLandCell;

                    NPhysics.NMatrix.Static.Command.ResetWalk(action.Walker, logicChain.ToX, out skipLandCell);
                }
            }

            NPhysics.NMatrix.Output walkerOutput;
            // The slide position from UpdateBegin is applied by walking along the current terrain.
            NPhysics.NMatrix.Static.Command.Walk(action.Walker, jumpX, out walkerOutput);
            #region walker 처리
            // When the walk runs off the terrain's end, the walker is put into the air twice to
            // test for landing on another terrain. The first call uses the offset past the end
            // point, and the second uses the current x with the interpolated y difference.
            if (walkerOutput.Status == NPhysics.NMatrix.EStatus.Enum.EndPoint)
            {
                int diff = (int)action.Walker.Relative.x;
                ushort terrainIndex;
                bool isLanding;

                NPhysics.NMatrix.Static.Command.Air(action.Walker, (float)walkerOutput.endPointNextOffset, 0/*jumpY*/, true, out isLanding, out terrainIndex);
                NPhysics.NMatrix.Static.Command.Air(action.Walker, agent.ActionNew.Walker.Relative.x, agent.ActionNew.InterpolateDiffY, true, out isLanding, out terrainIndex);

                if (isLanding == true)
                {
                    // An unknown terrain index is logged, and the tick is returned without
                    // changing the action.
                    var terrain = NPhysics.NMatrix.Static.Map.Get(terrainIndex);
                    if (terrain == null)
                    {
                        UnityEngine.Debug.Log("ChangeTerrain : Wrong Terrain Index : " + terrainIndex);
                        return tick;
                    }
                    // On landing on another terrain the action is reinitialised there, and only a
                    // non-AI agent reports the landing.
                    NGameProcess.NField.NFunction.Common.InitializeAction(agent,
                                                                          action.IsDead,
                                                                          terrain,
                                                                          (int)action.Walker.Relative.x,
                                                                          fromSignDirection);
                    if (false == Common.IsAI(agent))
                    {
                        CN_Land.Send(terrainIndex,
                                     (int)action.Walker.Relative.x,
                                     action.Stock.Base.Direction,
                                     action.LastUpdateTick);
                    }

                    return tick;
                }
                else   //떨어짐
                {
                    #region Fall 결정
                    // With nothing below, a fall and a slide in the flight direction both start at
                    // this tick.
                    Fall.Set(action, tick, 0, logicChain.AfterFallSpeed, 0, 0, false, 0, false, 0, 0, true, 0);
                    #endregion

                    NBase.MoveDirection.Set(action, tick, (int)action.Walker.Relative.x, fromSignDirection, logicChain.AfterSlideSpeed, fromSignDirection);
                }


                return tick;
            }
            #endregion

            // Still on terrain: the slide ends at ToTick plus the slide duration, or at ToTick
            // alone when the slide speed is not positive.
            var slideToTick = logicChain.ToTick;
            if (0 < logicChain.AfterSlideSpeed)
            {
                slideToTick += (ulong)(logicChain.AfterSlideDistance * 1000 / logicChain.AfterSlideSpeed);
            }
            // While the slide lasts, the states are left as they are.
            if(slideToTick > tick)
            {
                //미끄러지기중
                return tick;
            }
            #region Stand 결정
            // Once the slide is over, the base becomes a stand at the current x and the jump
            // becomes Land; only a non-AI agent then sends the landing.
            NBase.Stand.Set(action, tick, (int)action.Walker.Relative.x, fromSignDirection, 0);

            #endregion

            Land.Set(action);

            if(false == Common.IsAI(agent)) // AI 는 필요없으니까!!
            {
                CN_Land.Send(action.Walker.Terrain.Index,
                             (int)action.Walker.Relative.x,
                             fromSignDirection,
                             tick);
            }
            return tick;

        }
    }
}
