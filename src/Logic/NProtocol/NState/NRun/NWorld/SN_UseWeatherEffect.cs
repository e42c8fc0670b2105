/*
 * Applies a weather effect item. It reads the item id, effect dummy, end tick and ground code,
 * casts the item's weather buff on the local user if the item has one, then passes the remaining
 * time to OnUseWeatherEffect.
 */
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NBattle;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_UseWeatherEffect : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_UseWeatherEffect; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out int itemId);
            verify = reader.Read(out string effectDummy);
            verify = reader.Read(out ulong remainTick);
            string weatherGroundCode = string.Empty;
            verify = reader.Read(out weatherGroundCode); Trace.Assert(next == verify);

            Item.BinaryFlyweight binary = Item.Static.Instance.BinaryContainer.SearchIndex(itemId);

            Buff.BinaryFlyweight skillCode = binary.WeatherEffect.BuffCode;
            if (skillCode != null)
            {
                NFeature.IAgent value = Logic.Static.Entity.User;
                GameSkill.OnUseSkill(value, skillCode.Index);
            }

            // remainTick is converted to time left by subtracting the server tick, so 5000 against
            // a ServerTick of 3000 gives 2000. The subtraction is unsigned.
            ulong remainTick2 = remainTick - Logic.Static.Entity.ServerTick;
            GameItem.OnUseWeatherEffect(binary, remainTick2, effectDummy, weatherGroundCode);
        }
    }
}
