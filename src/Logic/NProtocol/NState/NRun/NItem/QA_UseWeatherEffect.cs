/*
 * Handles the weather effect reply. A failed ack raises the fail event with the ack's error. A
 * successful ack raises the event that closes the weather effect.
 */
using Swift.Infra;


namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseWeatherEffect : IPacket
    {
        public QA_UseWeatherEffect() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseWeatherEffect; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnWeatherEffectFail(ack.Error);
                    return;
                }
                else
                {
                    // Success carries no payload, and the only action is to raise the close event.
                    Logic.NEvent.Static.GameItem.OnCloseWeatherEffect();
                }
            }
        }
    }
}
