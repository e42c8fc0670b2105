/*
 * Holds two replies for the association feature. After a successful ack, QA_Association reads a
 * flag. When the flag is false it stores one stock record (type, text, time) on the account's
 * association and fires OnAssociation. When it is true it reads a count-prefixed list of ID
 * strings and delivers it through OnMapleIDList. QA_AssociationClear only maps its ack to a
 * success or failure event, and both classes pass a failed ack's error code to a dedicated failure
 * event.
 */
using System;
using System.Collections.Generic;
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;

namespace Logic.NProtocol.NState.NRun.NOperate
{ 
    //  =============================================================================
    ///<summary>
    /// [QA_Association]
    ///</summary>
    //  =============================================================================
    class QA_Association : IPacket
    {
        //  =========================================================================
        public QA_Association()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_Association;      }	
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {		
            const bool easily = true;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                // The error code goes to the listener unchanged, and nothing more is read from the
                // payload.
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameOperate.OnAssociationFail(ack.Error);
                    return;
                }

                bool read;

                // This flag decides the shape of the rest of the payload, so no other field can be
                // read before it.
                bool empty;
                read = reader.Read(out empty);

                // With the flag false, a single record follows, with the same three fields and the
                // same SetStock call as the online-ID choice reply.
                if (false == empty)
                {
                    byte stockType;
                    read = reader.Read(out stockType);

                    string text;
                    read = reader.Read(out text);

                    DateTime dataTime;
                    read = reader.Read(out dataTime);


                    // The stock is stored on the account before OnAssociation fires, so the
                    // handler sees the new record.
                    Logic.Static.Entity.Account.Association.SetStock(stockType, text, dataTime);
               
                    Logic.NEvent.Static.GameOperate.OnAssociation();
                }
                else
                {
                    // With the flag true, an int count comes before the strings. A count of 0, or
                    // a negative count that skips the loop, delivers an empty list.
                    int count;
                    read = reader.Read(out count);
                    Trace.Assert(easily == read);		

                    string mapleId;
                    List<string> mapleIDList = new List<string>();


                    // Each string has its own assertion, because every one comes from a separate
                    // Read call.
                    for (int i = 0; i < count; ++i)
                    {
                        read = reader.Read(out mapleId);
                        Trace.Assert(easily == read);	
                        mapleIDList.Add(mapleId);
                    }

                    Logic.NEvent.Static.GameOperate.OnMapleIDList(mapleIDList);
                }
            }

        }
        //  =========================================================================
    }


    //  =============================================================================
    ///<summary>
    /// [QA_AssociationClear]
    ///</summary>
    //  =============================================================================
    class QA_AssociationClear : IPacket
    {
        //  =========================================================================
        public QA_AssociationClear()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_AssociationClear; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {           
            using (Code.Ack ack = new Code.Ack(reader))
            {
                // The clear reply carries no payload; the outcome depends on the ack alone.
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameOperate.OnAssociationClearFail(ack.Error);
                    return;
                }
                Logic.NEvent.Static.GameOperate.OnAssociationClear();
            }
        }
        //  =========================================================================
    }
}
