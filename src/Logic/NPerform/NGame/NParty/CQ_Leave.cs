/*
 * Posts a party leave request on the shared entity channel; the static Send first resets the local
 * player's auto-invite, auto-join and party-exp flags, then sends.
 */
using Swift.Infra.Network.Packet;

using Logic.NFeature;

namespace Logic.NPerform.NGame.NParty
{
    public class CQ_Leave : ICommand
    {
        public CQ_Leave()
        {
            
        }
        #region ICommand Members

        public string Description
        {
            get { return string.Format("Party.CQ_Leave"); }
        }

        public void Execute()
        {
            // The packet holds only the protocol code, with no body.
            Writer begin = new Writer(Logic.NProtocol.NCode.Game.Party.CQ_Leave);
            
            Static.Entity.Channel.Post(begin);
        }

		#endregion

        public static void Send()
        {
            User user = Static.Entity.User;

            // With no player, the flag reset is skipped but the request is still sent.
            if (user.Property.Player != null)
            {
                user.Property.Player.AutoInvite = false;
                user.Property.Player.AutoJoin = false;
                user.Property.Player.PartyExp = true;
            }

            CQ_Leave command = new CQ_Leave();
            command.Execute();
        }
    }
}
