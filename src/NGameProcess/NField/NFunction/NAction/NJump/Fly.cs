/*
 * Flies an agent in a straight line from (FromX, FromY) toward (ToX, ToY) at a constant Speed.
 * UpdateBegin returns the position reached at a tick, clamped at the target. It requests Fall as
 * the next state once the target is reached, if an after-fall speed is set. UpdateEnd moves the
 * walker there with the physics Fly command. On that Fall request it also resets the walker at the
 * target, stands it and starts a fall.
 */
using System;

using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NJump
{
    public class Fly : IUpdater, IJump
    {
        public Fly() { }

        public JumpAfter UpdateBegin(ulong tick, NGameObject.NObject.NField.NAgent.Action action)
        {
            var logicJump = action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Fly;
            // At or before FromTick the start point is returned.
            if (tick <= logicJump.FromTick)
            {
                var after0 = new JumpAfter(tick,
                                           logicJump.FromX,
                                           logicJump.FromY,
                                           null);
                return after0;
            }

            // A zero speed keeps the walker at its current absolute position.
            if (0 == logicJump.Speed)
            {
                var after1 = new JumpAfter(tick,
                                           action.Walker.Absolute.x,
                                           action.Walker.Absolute.y,
                                           null);
                return after1;
            }

            var elapsed = tick - logicJump.FromTick;
            // Distance covered so far: speed 400 over 250 ticks gives 100.
            var required = logicJump.Speed * (int)elapsed / (float)1000;
            float x = logicJump.ToX - logicJump.FromX;
            float y = logicJump.ToY - logicJump.FromY;
            // The path length is truncated to an integer; an offset of (300, 400) gives 500.
            int distance = (int)System.Math.Sqrt((x * x) + (y * y));
            // When start and target are less than one unit apart, the target is returned directly,
            // which also avoids dividing by zero below.
            if(0 == distance)
            {
                var temp = new JumpAfter(tick,
                                         logicJump.ToX,
                                         logicJump.ToY,
                                         null);
                return temp;
            }

            // The covered distance is capped at the path length, so the flight stops at the
            // target.
            if ((int)required >= (int)distance)
            {
                required = distance;
            }
            // Position along the path: with offset (300, 400), distance 500 and 100 covered, x
            // advances 60 and y 80.
            var vX = logicJump.FromX + ((required * x) / (int)distance);
            var vY = logicJump.FromY + ((required * y) / (int)distance);
            // When flying toward decreasing y, the result is also kept from passing below ToY.
            if(0 > y)
            {
                if(vY < logicJump.ToY)
                {
                    vY = logicJump.ToY;
                }
            }

            // Fall is requested only with a positive after-fall speed, and only once the position
            // is within one unit of the target on both axes.
            if (0 < logicJump.AfterFallSpeed)
            {
                float distanceXToOrigin = System.Math.Abs(logicJump.ToX - vX);
                float distanceYToOrigin = System.Math.Abs(logicJump.ToY - vY);
                if(1 > distanceXToOrigin && 1 > distanceYToOrigin)
                {
                    var after = new JumpAfter(tick,
                                              vX,
                                              vY,
                                              Static.Fall);
                    return after;
                }
            }

            var after2 = new JumpAfter(tick,
                                       vX,
                                       vY,
                                       null);
            return after2;
        }

        public ulong UpdateEnd(ulong beforeTick, ulong tick, NGameObject.NObject.NField.Agent agent, NGameObject.NObject.NField.NAgent.Action action, float baseX, float baseY, float jumpX, float jumpY, IJump nextState)
        {
            var logicJump = action.Stock.Jump as Logic.NFeature.NProperty.NAction.NJump.Fly;

            NPhysics.NMatrix.Static.Command.Fly(action.Walker,
                                                jumpX,
                                                jumpY);

            if (Static.Fall == nextState)
            {
                // The walker is reset at the target; if that yields no terrain, the fall is not
                // started.
                var simpleTerrain = NPhysics.NMatrix.Static.Command.ResetFly(action.Walker, logicJump.ToX, logicJump.ToY);
                if (null == simpleTerrain)
                {
                    return tick;
                }
     
                // The base becomes a stand at the walker's absolute x before the fall is set, so x
                // stays pinned during the fall.
                NBase.Stand.Set(action,
                                tick,
                                (int)action.Walker.Absolute.x,
                                action.LookDirection,
                                0);
                // The fall uses ToY as its offset, starts from the current jump height and has
                // acceleration turned on.
                var withMoveFromOffset = logicJump.ToY; 
                var avoidFallSpeed = logicJump.AfterFallSpeed;
                var avoidY = (int)action.Walker.Relative.jumpY;
                Fall.Set(action,
                         tick,
                         withMoveFromOffset,
                         avoidFallSpeed,
                         avoidY,
                         0,
                         false,
                         0,
                         false,
                         0,
                         666,
                         true,
                         0);
            }
         
            return tick;
        }
    }
}
