/*
 * Handles mail packets from the server: the reply to accepting a mail, a bulk mail list, a single
 * new-mail notice and a removal notice. The list and new-mail handlers decode the same record
 * fields. They route each record to the current character's mailbox or to the account mailbox,
 * based on a flag and an optional character number. The accept and remove handlers only read the
 * mail number and pass it to the mail events.
 */
using System;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using Logic.NFeature.NProperty;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NMail
{
	internal class QA_AcceptMail : IPacket
	{
		public QA_AcceptMail()
		{
		}

		#region IPacket implementation

		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.Mail.QA_AcceptMail; /*268,634,880*/ }
		}

		public void Execute(Reader reader)
		{
			// A failed ack raises the failure event, while a mail number that cannot be read
			// afterwards ends the handler with no event.
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(! ack.Success)
				{
					GameMail.OnReceiveMailFail();
					return;
				}
				
				bool success = true;

				long mailNo;
				success = reader.Read(out mailNo);

				if(! success)
				{
					return;
				}

				GameMail.OnReceiveMail(mailNo);
			}
		}

		#endregion
	}

	internal class SN_MailList : IPacket
	{		
		public SN_MailList()
		{
		}
		
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.Mail.SN_MailList; /*268,634,896*/ }
		}
		
		public void Execute(Reader reader)
		{
			bool success = true;
			
			bool isCharacterFirst;
			// The leading flag decides whether records carry a character number. When set, it also
			// empties the account mailbox so the list replaces it.
			success = reader.Read(out isCharacterFirst);

			Trace.Assert(success == true);

			if (isCharacterFirst)
			{
				Logic.Static.Entity.Account.Mail.DataTree.Clear();
				Logic.Static.Entity.Account.Mail.MailCount = 0;
			}

			// Records repeat until a mail number can no longer be read.
			while(true)
			{
				long mailNo;
				success = reader.Read(out mailNo);
				if(!success)
				{
					break;
				}

				int fromCharNo;
				success = reader.Read(out fromCharNo);
				string fromCharName;
				success = reader.Read(out fromCharName);

				DateTime sendTime;
				success = reader.Read(out sendTime);

				DateTime expiredTime;
				success = reader.Read(out expiredTime);

				int mailTemplateNo;
				success = reader.Read(out mailTemplateNo);
				long textValue;
				success = reader.Read(out textValue);
				
				int attachmentCount;
				success = reader.Read(out attachmentCount);

                long charNo = 0;
                //取得字段 CharNo 的值, 只有账户邮件箱才会发送该字段
                if (isCharacterFirst)
                {
                   success = reader.Read(out charNo);
                }

				long readAt;
				success = reader.Read(out readAt);

				Trace.Assert(success == true);
				
                // Records are tagged Character when the flag is set and Account otherwise,
                // regardless of which mailbox they end up in.
                Mail.MailType mailType = isCharacterFirst ? Mail.MailType.Character : Mail.MailType.Account;
				Mail.Data mail = new Mail.Data
					(   mailNo
					,   fromCharNo
					,   fromCharName
					,   sendTime
					,   expiredTime
					,   mailTemplateNo
					,   textValue
					,   attachmentCount
					,   mailType
					,   charNo
                    ,   readAt
					);
				
                // Without the flag, the record goes into the user's mailbox. With the flag, a
                // nonzero charNo matching the current player goes into the user's mailbox, a
                // nonzero charNo for another character is skipped, and zero goes into the account
                // mailbox.
                if (!isCharacterFirst)
                {
                    Logic.Static.Entity.User.Mail.DataTree.Add(mail.MailNo, mail);
                    Logic.Static.Entity.User.Mail.MailCount += 1;
                }
                else
                {
                    if (charNo != 0)
                    {
                        if ((ulong)charNo != Logic.Static.Entity.User.Property.Player.CharNo)
                        {
                            // continue also skips the refresh event for this record.
                            continue;
                        }
                        else
                        {
                            Logic.Static.Entity.User.Mail.DataTree.Add(mail.MailNo, mail);
                            Logic.Static.Entity.User.Mail.MailCount += 1;
                        }
                    }
                    else
                    {
                        Logic.Static.Entity.Account.Mail.DataTree.Add(mail.MailNo, mail);
                        Logic.Static.Entity.Account.Mail.MailCount++;
                    }
                }
				

				// Raised once per stored record, so three stored records raise it three times.
				GameMail.OnMailBoxCountReflash();
			}
		}
	}

    internal class SN_NewMail : IPacket
    {
        public SN_NewMail()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Mail.SN_NewMail; /*268,634,897*/ }
        }

        public void Execute(Reader reader)
        {
            bool success = true;

            long mailNo;
            success = reader.Read(out mailNo);

            if (!success)
            {
                return;
            }

            int fromCharNo;
            success = reader.Read(out fromCharNo);
            string fromCharName;
            success = reader.Read(out fromCharName);

            DateTime sendTime;
            success = reader.Read(out sendTime);

            DateTime expiredTime;
            success = reader.Read(out expiredTime);

            int mailTemplateNo;
            success = reader.Read(out mailTemplateNo);
            long textValue;
            success = reader.Read(out textValue);

            int attachmentCount;
            success = reader.Read(out attachmentCount);
            
            // Here the flag comes after the attachment count instead of leading the packet.
            bool isCharacterFirst;
            long charNo = 0;
            success = reader.Read(out isCharacterFirst);

            if (isCharacterFirst)
            {
                //取得字段 CharNo 的值, 只有账户邮件箱才会发送该字段
                success = reader.Read(out charNo);
            }

            long readAt;
            success = reader.Read(out readAt);
			
            Trace.Assert(success == true);

            Mail.MailType mailType = isCharacterFirst ? Mail.MailType.Character : Mail.MailType.Account;
            Mail.Data mail = new Mail.Data
                (mailNo
                , fromCharNo
                , fromCharName
                , sendTime
                , expiredTime
                , mailTemplateNo
                , textValue
                , attachmentCount
                , mailType
                , charNo
                , readAt
                );

            if (!isCharacterFirst)
            {
                Logic.Static.Entity.User.Mail.DataTree.Add(mail.MailNo, mail);
                Logic.Static.Entity.User.Mail.MailCount += 1;
            }
            else
            {
                if (charNo != 0)
                {
                    if ((ulong)charNo != Logic.Static.Entity.User.Property.Player.CharNo)
                    {
                        // Mail for another character is dropped with no event.
                        return;
                    }
                    else
                    {
                        // Clearing the flag makes the event report false for mail stored in the
                        // user's mailbox, so only account mailbox inserts report true.
                        isCharacterFirst = false;
                        Logic.Static.Entity.User.Mail.DataTree.Add(mail.MailNo, mail);
                        Logic.Static.Entity.User.Mail.MailCount += 1;
                    }
                }
                else
                {
                    Logic.Static.Entity.Account.Mail.DataTree.Add(mail.MailNo, mail);
                    Logic.Static.Entity.Account.Mail.MailCount++;
                }
            }

            GameMail.OnInsertMail(isCharacterFirst);
        }
    }

	internal class SN_RemoveMail : IPacket
	{
		public SN_RemoveMail ()
		{
		}

		#region IPacket implementation

		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.Mail.SN_RemoveMail; /*268,634,898*/ }
		}

		public void Execute (Reader reader)
		{
			bool success = true;

			long mailNo;
			success = reader.Read	(out mailNo);

			if (!success)
			{
				return;
			}

			// The event receives the mail number and a fixed second argument of 0.
			GameMail.OnRemoveMail (mailNo, 0);
		}

		#endregion
	}
}
