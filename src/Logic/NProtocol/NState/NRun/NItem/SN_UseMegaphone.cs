/*
 * Receives megaphone broadcasts in five forms: a banner, a high variant with a channel index, an
 * item variant that carries a full item, a normal single-message variant and a multi-line variant.
 * Each reads its fields in a fixed order after a successful status and compares the sender's
 * character number with the local player's. On a match, the event overload that takes the local
 * user as an agent is used; otherwise the overload with only the sender's number is used. The
 * banner and multi-line forms split their message on newlines into a list of lines.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SN_UseMegaphone : IPacket
	{

		public SN_UseMegaphone() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_UseMegaphone; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{ 
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
		 
		
				var deserializeReturn = false;
				uint ui;
				ulong charNo;
				ulong itemNo;
				ulong itemSerial;
				ulong channelNo;
				
				string message;
 
				int periodType;
				
			 
				// Fields are read in wire order: period type, item number, item serial, channel
				// number, message, sender number and ui. The sender's view follows them in the
				// packet.
				deserializeReturn = reader.Read(out periodType);
				deserializeReturn = reader.Read(out itemNo);
				deserializeReturn = reader.Read(out itemSerial);
				deserializeReturn = reader.Read(out channelNo);
				deserializeReturn = reader.Read(out message);
				deserializeReturn = reader.Read(out charNo);
				deserializeReturn = reader.Read(out ui);

				// Splitting on newline turns "a\nb" into two lines. A message with no newline
				// gives a one-entry list, and an empty message gives one empty line.
				var del = new char[] { '\n' };
				var messages = message.Split(del);
				var messageList = new System.Collections.Generic.List<string>();
				foreach( var s in messages)
				{
					messageList.Add(s);
				}

				// The view is built from the sender number, ui and the reader, then the suit view
				// is read from the same reader, so these two reads must stay in this order.
				var sview = new Logic.NConfig.UserView.Info();
				sview.view = new Logic.NFeature.View(
					charNo, ui, reader
				);
				sview.suitView.Deserialize(reader);
				// This check leaves a breadcrumb and returns if the player is missing, so the
				// lines below can dereference it.
				if ( 
					null == Logic.Static.Entity ||
					null == Logic.Static.Entity.User ||
					null == Logic.Static.Entity.User.Property  ||
					null == Logic.Static.Entity.User.Property.Player 
	        	)
				{
					Swift.Infra.Trace.Breadcrumb("user info not generated.");
					return;
				}
				var user = Logic.Static.Entity.User;
				
				var name = user.Property.Player.CharName;
				var channelIndex = Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex;
				
				// When the local player sent it, the message event gets the user as agent, the
				// megaphone is closed, and the banner event is raised. For other senders, only the
				// message and banner events run.
				if( charNo == Logic.Static.Entity.User.Property.Player.CharNo)
				{
					Logic.NFeature.IAgent agent = user;
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneMessage(agent,charNo,sview.view.charName,messageList,periodType);
					Logic.NEvent.Static.GameItem.OnMegaphoneClose();
					Logic.NEvent.Static.GameItem.OnUseMegaphoneBanner(periodType,messageList,sview.view.charName,itemNo,itemSerial,channelNo,sview);
					return;
				}
				else
				{
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneMessage(charNo, sview.view.charName, messageList, periodType);
					Logic.NEvent.Static.GameItem.OnUseMegaphoneBanner(periodType,messageList,sview.view.charName,itemNo,itemSerial,channelNo,sview);
				}
			}
		}
	}
	
	/// <summary>
	/// High megaphone notice: it reads sender name, sender number, period type, channel index and
	/// message, and passes the channel index on to the event.
	/// </summary>
	class SN_UseMegaphoneHight : IPacket
	{
		public SN_UseMegaphoneHight() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_UseMegaphoneHight; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
		
				var deserializeReturn = false;
				ulong charNo;
				int periodType;
				ushort channelIndex;
				
				string message;
				string charName;
				 
				deserializeReturn = reader.Read(out charName);
				deserializeReturn = reader.Read(out charNo);
				deserializeReturn = reader.Read(out periodType);
				deserializeReturn = reader.Read(out channelIndex);
				deserializeReturn = reader.Read(out message);


				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				if (
					null == Logic.Static.Entity ||
					null == Logic.Static.Entity.User ||
					null == Logic.Static.Entity.User.Property  ||
					null == Logic.Static.Entity.User.Property.Player 
	        	)
				{
					Swift.Infra.Trace.Breadcrumb("user info not generated.");
					return;
				}
                if( charNo == Logic.Static.Entity.User.Property.Player.CharNo)
				{
					Logic.NFeature.IAgent agent = Logic.Static.Entity.User;
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneHightMessage(agent,charNo ,charName,message,periodType,channelIndex);
					return;
				}
				else
				{
				   Logic.NEvent.Static.GameUser.ReceiveMegaphoneHightMessage(charNo,charName,message,periodType,channelIndex);
				}
			}
		}
	}
	/// <summary>
	/// Item megaphone notice: after the item text, sender number, period type and message, an item
	/// is deserialized from the rest of the packet and handed to the event.
	/// </summary>
	class SN_UseMegaphoneItem : IPacket
	{
		public SN_UseMegaphoneItem() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_UseMegaphoneItem; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
		
				var deserializeReturn = false;
				ulong charNo;
				int periodType;
				string itemString;
				string message;
				 
				deserializeReturn = reader.Read(out itemString);
				deserializeReturn = reader.Read(out charNo);
				deserializeReturn = reader.Read(out periodType);
				deserializeReturn = reader.Read(out message);


				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				// The item is built from the remaining reader, so it must come after the four
				// field reads above.
				Logic.NFeature.Item feature = new Logic.NFeature.Item(reader);
				
				if( charNo == Logic.Static.Entity.User.Property.Player.CharNo)
				{
					Logic.NFeature.IAgent agent = Logic.Static.Entity.User;
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneItemMessage(agent,charNo,itemString,message,periodType,feature);
					return;
				}
				else
				{
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneItemMessage(charNo,itemString,message,periodType,feature);
				}
			}
		}
	}
	
	/// <summary>
	/// Normal megaphone notice: it carries sender name, sender number, period type and a single
	/// message string, which is passed on without splitting.
	/// </summary>
	class SN_UseMegaphoneNomal : IPacket
	{
		public SN_UseMegaphoneNomal() {}

		public uint Code { get { return 268634274u; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
		
				var deserializeReturn = false;
				ulong charNo;
				int periodType;
				string message;
				
				string charName;
				 
				deserializeReturn = reader.Read(out charName);
				deserializeReturn = reader.Read(out charNo);
				deserializeReturn = reader.Read(out periodType);
				deserializeReturn = reader.Read(out message);


				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				if( charNo == Logic.Static.Entity.User.Property.Player.CharNo)
				{
					Logic.NFeature.IAgent agent = Logic.Static.Entity.User;
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneNomalMessage(agent,charNo ,charName,message,periodType);
					return;
				}
				else
				{
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneNomalMessage(charNo, charName,message,periodType);
				}
			}
		}		
	}

	/// <summary>
	/// Multi-line megaphone notice: the lines arrive as one string and are split on newlines before
	/// being sent to the multi-line event.
	/// </summary>
	class SN_UseMegaphoneThreeLine : IPacket
	{
		public SN_UseMegaphoneThreeLine() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_UseMegaphoneThreeLine; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
		
				var deserializeReturn = false;
				ulong charNo;
				int periodType;
				
				ushort channelIndex;
				
				
				string charName;
				
				string messages;
				deserializeReturn = reader.Read(out charName);
				deserializeReturn = reader.Read(out charNo);
				deserializeReturn = reader.Read(out periodType);
				deserializeReturn = reader.Read(out channelIndex);
				deserializeReturn = reader.Read(out messages);


				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				// For example, "a\nb\nc" becomes a list of three lines. Splitting happens before
				// the presence check, so it runs even when the handler then returns early.
				var del = new char[] { '\n' };
				var array = messages.Split(del);
				var messageList = new System.Collections.Generic.List<string>();
				foreach( var s in array)
				{
					messageList.Add(s);
				}
				
				if (
					null == Logic.Static.Entity ||
					null == Logic.Static.Entity.User ||
					null == Logic.Static.Entity.User.Property  ||
					null == Logic.Static.Entity.User.Property.Player 
	        	)
				{
					Swift.Infra.Trace.Breadcrumb("user info not generated.");
					return;
				}
				if (charNo == Logic.Static.Entity.User.Property.Player.CharNo)
				{
					Logic.NFeature.IAgent agent = Logic.Static.Entity.User;
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneMultiLineMessage(agent,charNo,charName,messageList,periodType);
					return;
				}
				else
				{
					Logic.NEvent.Static.GameUser.ReceiveMegaphoneMultiLineMessage(charNo,charName, messageList,periodType);
				}
			}
		}
	}
}
