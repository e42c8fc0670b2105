/*
 * Replaces the client's hot-time data with the full list the server sends. The packet holds a
 * count, then that many records of id, type, value, two longs and two timestamps. The handler
 * clears the shared HotTime store, then stores each record under its id in NoTree and also feeds
 * its type and value to InsertValue. After the loop it notifies the battler property and raises
 * the hot-time event once.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    class SN_HotTime : IPacket
    {
        #region Constructors
        public SN_HotTime() { }

        public uint Code { get { return NCode.Game.Operate.SN_HotTime; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            int count;
            ret = reader.Read(out count);
            Swift.Infra.Trace.Assert(depend_true == ret);

            // Clearing before the loop makes each packet a complete snapshot. A count of zero
            // leaves the store empty.
            Logic.Static.HotTime.Clear();

            int id;
            int type;
            int value;
            long bigintValue01;
            long bigintValue02;
            DateTime datetimeValue01;
            DateTime datetimeValue02;

            for (int count_index = 0; count_index < count; ++count_index )
            {
                ret = reader.Read(out id);
                ret = reader.Read(out type);
                ret = reader.Read(out value);

                ret = reader.Read(out bigintValue01);
                ret = reader.Read(out bigintValue02);

                ret = reader.Read(out datetimeValue01);
                ret = reader.Read(out datetimeValue02);
                // Only the last timestamp read is checked. The earlier reads in the record
                // overwrite ret without their own assert.
                Swift.Infra.Trace.Assert(depend_true == ret);

                HotTime.Stock data = new HotTime.Stock();
                data.type = type;
                data.value = value;
                data.bigintValue01 = bigintValue01;
                data.bigintValue02 = bigintValue02;
                data.datetimeValue01 = datetimeValue01;
                data.datetimeValue02 = datetimeValue02;

                Logic.Static.HotTime.NoTree.Add(id, data);
                Logic.Static.HotTime.InsertValue(type, value);
            }

            // Runs once after every record is in place, not per record.
            Logic.Static.Entity.User.Property.Battler.OnChanged();
            Logic.NEvent.Static.GameOperate.OnHotTime();
        }
        #endregion
    }
}
