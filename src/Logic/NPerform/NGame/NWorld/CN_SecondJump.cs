/*
 * Sends a tick, an x position, a base height, a facing flag, an inRise flag and three flags named
 * useUp, useDown and useThird under the World CN_SecondJump code. The constructor and Send take
 * these in exactly the order Execute writes them, so the argument list also describes the message
 * layout.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_SecondJump : ICommand
    {
        ulong tick;
        int x;
        int baseHeight;
        bool right;
        bool inRise;
        bool useUp, useDown, useThird;

        #region ICommand »ó¼Ó
        public CN_SecondJump(ulong tick, int x, int baseHeight, bool right, bool inRise, bool useUp, bool useDown, bool useThird)
        {
            this.tick = tick;
            this.x = x;
            this.baseHeight = baseHeight; 
            this.right = right;
            this.inRise = inRise;
            this.useUp = useUp;
            this.useDown = useDown;
            this.useThird = useThird;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_SecondJumpInFall {0} / {1} / {2} / {3} / {4} / {5} / {6} / {7}", tick, x, baseHeight, right, inRise, useUp, useDown, useThird);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_SecondJump);
            // Two ints follow the tick, then five bools in sequence. Because the bools are
            // positional, swapping two of them at a call site sends them swapped with no error.
            w.Write(tick);
            w.Write(x);
            w.Write(baseHeight);
            w.Write(right);
            w.Write(inRise);
            w.Write(useUp);
            w.Write(useDown);
            w.Write(useThird);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(ulong tick, int x, int baseHeight, bool right, bool inRise, bool useUp, bool useDown, bool useThird)
        {
            CN_SecondJump c = new CN_SecondJump(tick, x, baseHeight, right, inRise, useUp, useDown, useThird);
            c.Execute();
        }
        #endregion
    }
}
