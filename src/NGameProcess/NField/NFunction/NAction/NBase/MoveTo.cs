using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    /// <summary>
    /// Base updater for a move from FromX at FromTick to ToX at ToTick at an even pace; it ends at
    /// ToTick.
    /// </summary>
    public class MoveTo : IUpdater, IBase
    {
        public MoveTo() { }

        /// <summary>
        /// The logic stock is only built from a stream, so the values go through one in the order
        /// the stock reads them: from tick, from x, to tick, to x, direction.
        /// </summary>
        public static void Set(NGameObject.NObject.NField.NAgent.Action action,
                               ulong tick,
                               int x,
                               ulong toTick,
                               int toX)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            bytes.AddRange(System.BitConverter.GetBytes(tick));
            bytes.AddRange(System.BitConverter.GetBytes(x));
            bytes.AddRange(System.BitConverter.GetBytes(toTick));
            bytes.AddRange(System.BitConverter.GetBytes(toX));
            bytes.Add((byte)(toX >= x ? 1 : 0));
            var logicMoveTo = Logic.NFeature.NProperty.NAction.NBase.MoveTo.Create(new Reader(bytes.ToArray()));
            action.SetBase(logicMoveTo, Static.MoveTo);
        }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)
        {
            var logicMoveTo = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.MoveTo;
            return Move(tick, logicMoveTo.FromTick, logicMoveTo.FromX, logicMoveTo.ToTick, logicMoveTo.ToX, logicMoveTo.LookDirection);
        }

        /// <summary>
        /// Position at tick on the line from (fromTick, fromX) to (toTick, toX); finished from toTick on.
        /// </summary>
        public static BaseAfter Move(ulong tick, ulong fromTick, int fromX, ulong toTick, int toX, bool direction)
        {
            if (tick >= toTick)
                return new BaseAfter(true, toX, 0, direction);
            if (tick <= fromTick)
                return new BaseAfter(false, fromX, 0, direction);
            return new BaseAfter(false, Common.GetPosition(tick, fromTick, fromX, toTick, toX), 0, direction);
        }

        private class Reader : Swift.Infra.IO.AReader
        {
            private readonly byte[] data;
            private int offset = 0;

            public Reader(byte[] data) { this.data = data; }

            public override uint read(byte[] buffer)
            {
                if (offset + buffer.Length > data.Length)
                    return 0;
                System.Array.Copy(data, offset, buffer, 0, buffer.Length);
                offset += buffer.Length;
                return (uint)buffer.Length;
            }
        }
    }
}
