/*
 * Sends a world index under the World CN_Sync code and then marks the user entity as synced. A
 * post that completes is therefore always followed by User.Sync being set to true.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_Sync : ICommand
    {
        ushort worldIndex;

        #region ICommand »ó¼Ó
        public CN_Sync(ushort worldIndex)
        {
            this.worldIndex = worldIndex;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_Sync {0}", worldIndex);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_Sync);
            w.Write(worldIndex);
            Logic.Static.Entity.Channel.Post(w);
            // The flag is set right after posting, without waiting for any reply. If Post throws,
            // the flag stays unchanged.
            Logic.Static.Entity.User.Sync = true;
        }
        #endregion
        #region static
        public static void Send(ushort worldIndex)
        {
            CN_Sync c = new CN_Sync(worldIndex);
            c.Execute();
        }
        #endregion
    }
}
