/*
 * Applies a develop setting that the server echoes back. A type name comes first. "Clear" resets
 * the user's develop settings. "Integer" and "Boolean" are followed by an enum value and then an
 * int or a bool; the value is stored and echoed to OnDevelopEcho.
 */
using static Logic.NFeature.NProperty.Develop;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_DevelopEcho : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_DevelopEcho; } }

        public void Execute(Reader reader)
        {
            const bool tr = true;
            bool r;

            string typeName;
            r = reader.Read(out typeName);
            if (typeName == "Clear")
            {
                Logic.Static.Entity.User.Develop.Clear();
                // For Clear, the echo passes zero for both values.
                Logic.NEvent.Static.GameDevelop.OnDevelopEcho(typeName, 0, 0);
                return;
            }

            // The enum value is read for every name except Clear, including a name that matches
            // neither branch. Such a name stores nothing and raises no event.
            int typeValueOrigin;
            r = reader.Read(out typeValueOrigin);
            if (typeName == "Integer")// 접미사가 value_type일 때는 Type을 enum으로 형변환시켜준다.
            {
                int op;
                r = reader.Read(out op);

                Logic.Static.Entity.User.Develop.Set((EInteger)typeValueOrigin, op);
                Logic.NEvent.Static.GameDevelop.OnDevelopEcho(typeName, typeValueOrigin, op);
            }
            else if (typeName == "Boolean")
            {
                bool op;
                r = reader.Read(out op);

                Logic.Static.Entity.User.Develop.Set((EBoolean)typeValueOrigin, op);
                Logic.NEvent.Static.GameDevelop.OnDevelopEcho(typeName, typeValueOrigin, op);
            }

            Swift.Infra.Trace.Assert(tr == r);
        }
    }
}
