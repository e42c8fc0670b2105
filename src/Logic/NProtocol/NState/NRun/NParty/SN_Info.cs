/*
 * Installs the party the server describes and, for a leader, runs a countdown that ends by sending
 * a leader-follow request. Execute reads the leader and party-experience flags and builds a Party
 * from the rest of the packet. It stores both on the player, clears pending invitations, and
 * raises the join event if a listener exists. countTimer shows one message per second from the
 * count field and restarts itself as a new coroutine until count drops below one.
 */
using System.Collections.Generic;

using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Info : IPacket
    {
        /// <summary>
        /// Shared by Execute and countTimer. Execute sets it to 5, and each countTimer pass shows
        /// it and subtracts one.
        /// </summary>
        int count;
        #region Constructors
        public SN_Info() { }

        public uint Code { get { return NCode.Game.Party.SN_Info; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;


            bool isPartyLeader;
            ret = reader.Read(out isPartyLeader);

            bool partyExp;
            ret = reader.Read(out partyExp);
            Swift.Infra.Trace.Assert(depend_true == ret);

            // The leader flag is read before the party body, so the countdown starts before the
            // party is built and stored.
            if (isPartyLeader)
            {
                count = 5;
                CoroutineHandler.Start_Coroutine(countTimer());
            }
                
            Party party = new Party((Swift.Infra.IO.AReader)reader);
            Logic.Static.Entity.User.Property.Player.Party = party;
            Logic.Static.Entity.User.Property.Player.PartyExp = partyExp;
            Logic.Static.Entity.User.PartyInvitation.Queue.Clear();

            if (Logic.NEvent.Static.GameParty != null)
                Logic.NEvent.Static.GameParty.OnJoin();
        }
        #endregion
        /// <summary>
        /// Each pass either sends the follow request and stops, or shows the current count, waits
        /// one second and starts the next pass.
        /// </summary>
        System.Collections.IEnumerator countTimer()
        {
            if(count < 1)
            {
                NPerform.NGame.NUser.QA_PartyLeaderFollow.Send();
                yield break;
            }

            var systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("PartyMoveLeader_Interval");
            var transLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("PartyMoveLeader_Interval");
             
            // count-- passes the value before decrementing. With count 5 the message shows 5 and
            // count becomes 4. After the pass that shows 1, the next run sees 0 and sends the
            // follow request, so five messages appear over five seconds.
            string message = string.Format(transLanguage.Msg.Value, count--);
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(message, systemMessage.MessageType.Flyweight);
            yield return new UnityEngine.WaitForSeconds(1);
            CoroutineHandler.Start_Coroutine(countTimer());
        }
        
    }
}
