using Swift.Infra;


namespace Logic.NProtocol.NState.NRun.NItem
{
    /// <summary>
    /// Handles the storage read reply; a full list replaces the local storage contents, otherwise
    /// they are left as they are.
    /// </summary>
    class QA_ReadStorage : IPacket
    {
        public QA_ReadStorage() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_ReadStorage; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            Logic.NFeature.NProperty.Storage storageProperty = Logic.Static.Entity.User.Storage;
            // Loading is reset before the success check, so a failed reply also ends the loading
            // state.
            storageProperty.Loading = false;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                bool isFullList;
                if_bool_out = reader.Read(out isFullList);
                Trace.Assert(if_true == if_bool_out);

                if (isFullList)
                {
                    // Clear must come before Deserialize, or the new entries would mix with the
                    // stale ones.
                    storageProperty.Clear();
                    storageProperty.Deserialize(reader);
                }

                Logic.NEvent.Static.GameItem.OnStorage();
                Logic.NEvent.Static.GameItem.OnExpandStorageByTicket();
            }
        }
    }
}
