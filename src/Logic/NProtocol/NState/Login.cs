/*
 * Dispatches the packets received during the login phase. The constructor registers handlers by
 * code. OnPacket looks up the incoming code and runs its handler, and codes in the simple-ack
 * table are read as a bare Ack. OnTick sends QA_Away while the session is paused. OnClose clears
 * the user and game server state and returns Static.Init.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState
{
    class Login : IState
	{
		/// <summary>
		/// Holds the codes whose reply is only acknowledged. A code may sit in this table or in
		/// packetTree, never in both.
		/// </summary>
		Dictionary<uint, uint> simpleAckTree = new Dictionary<uint, uint>();
		Dictionary<uint, NState.NLogin.IPacket> packetTree = new Dictionary<uint, NState.NLogin.IPacket>();

		public Login()
		{
			insert(new NLogin.SN_Fail());
			insert(new NLogin.SN_ChannelList());
			insert(new NLogin.SN_GroupList());
			insert(new NLogin.QA_Logout());
			insert(new NLogin.SN_RemoveGuest());
		}


		public string LoginServerIP { get; set; }
		public int LoginServerPort { get; set; }

		/// <summary>
		/// If a code is already in either table, this reports a trace failure and keeps the first
		/// registration.
		/// </summary>
		void insert(NState.NLogin.IPacket packet)
		{
			if (packetTree.ContainsKey(packet.Code))
			{
				Swift.Infra.Trace.Fail("Exist Packet Code : 0x" + packet.Code.ToString("X8"));
				return;
			}
			if (simpleAckTree.ContainsKey(packet.Code))
			{
				Swift.Infra.Trace.Fail("Exist SimpleAck Code : 0x" + packet.Code.ToString("X8"));
				return;
			}
			packetTree.Add(packet.Code, packet);
		}
		void insertSimpleAck(uint code)
		{
			if (packetTree.ContainsKey(code))
			{
				Swift.Infra.Trace.Fail("Exist Packet Code : 0x" + code.ToString("X8"));
				return;
			}
			if (simpleAckTree.ContainsKey(code))
			{
				Swift.Infra.Trace.Fail("Exist SimpleAck Code : 0x" + code.ToString("X8"));
				return;
			}
			simpleAckTree.Add(code, code);
		}

        public override string GetName()
        {
            return "Login";
        }

		public override void OnTick()
		{
            bool pause = Logic.Static.Entity.Session.Pause;
            if (false == pause)
                return;
			NPerform.NLogin.QA_Away.Send(Logic.Static.Entity.Session.ServerGroupIndex);

		}

		public override IState OnPacket(Reader reader)
		{
			NState.NLogin.IPacket get_packet;
            // A code found in neither table is only logged. OnPacket returns null on every path.
            bool success = packetTree.TryGetValue(reader.Code, out get_packet);
            if (success)
            {
                get_packet.Execute(reader);
            }
            else
            {
                success = simpleAckTree.ContainsKey(reader.Code);
                if (success)
                {
                    // The Ack is created and disposed at once, and its result is not used.
                    using (new Code.Ack(reader)) { }
                    return null;
                }
                NSystem.Static.Trace.WriteLine("LoginState WrongPacket : 0x" + reader.Code.ToString("X8"));
            }

			return null;
		}

		public override IState OnClose()
		{
			NEvent.Static.Base.OnClose();
			
			Logic.Static.Entity.User.Clear();
            Logic.Static.Entity.GameServer.Close();

			Logic.Static.Entity.Channel = null;
			return Static.Init;
		}
	}
}
