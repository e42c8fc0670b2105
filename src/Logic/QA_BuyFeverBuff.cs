/*
 * Applies the server's answer to a fever-buff purchase to the local user. After a successful Ack
 * it reads one UInt16 buff index and resolves it to a FeverBuff table flyweight. It then either
 * marks the user's existing entry for that index as provided, or builds, inserts and activates a
 * new entry. Both outcomes end in GameWorld.OnBuyFeverBuff with the entry, while a failed Ack or
 * an unknown index stops before any user state changes.
 */
using System;
using Swift.Infra;
using Logic.NTable.NFlyweight.NBattle;

namespace Logic
{
    namespace NProtocol
    {
        namespace NState
        {
            namespace NRun
            {
                namespace NWorld
                {
                    class QA_BuyFeverBuff : IPacket
                    {
                        public QA_BuyFeverBuff()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.QA_BuyFeverBuff; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /*
                             Result	
                             5			
                             bool	Result	
                            */
                            const Boolean ret = true;

                            // Ack reads the result header first, so the index read below starts
                            // right after it; a failed result returns without reading further.
                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                    return; // error.

                                Boolean isRead;
                                UInt16 outFeverBuffIndex;
                                isRead = reader.Read(out outFeverBuffIndex);
                                Trace.Assert(ret == isRead);

                                // SearchIndex gives null for an index absent from the FeverBuff
                                // table, which is reported through Trace.Fail instead of creating
                                // an entry.
                                FeverBuff.Flyweight twin_flyweights = FeverBuff.Static.Instance.Container.SearchIndex(outFeverBuffIndex);

                                if (null == twin_flyweights)
                                {
                                    NSystem.Static.Trace.Fail("QA_BuyFeverBuff Wrong FeverBuffIndex : " + outFeverBuffIndex);
                                    return;
                                }
                                
                                NFeature.NProperty.FeverBuff.Data twin_data;
                                Boolean finded = Logic.Static.Entity.User.FeverBuff.Tree.TryGetValue(outFeverBuffIndex, out twin_data);

                                // An entry already in Tree, say index 7 from an earlier purchase,
                                // only gets Provide set; its Flyweight and the user's
                                // ActiveFlyweight are left as they were.
                                if(true == finded)
                                {
                                    twin_data.Provide = true;
                                    Logic.NEvent.Static.GameWorld.OnBuyFeverBuff(twin_data);
                                    return;
                                }

                                // A new entry gets its flyweight before Insert, and only this path
                                // makes it the ActiveFlyweight.
                                twin_data = new NFeature.NProperty.FeverBuff.Data();
                                twin_data.Provide = true;
                                twin_data.Flyweight = twin_flyweights;
                                Logic.Static.Entity.User.FeverBuff.Insert(twin_data);
                                Logic.Static.Entity.User.FeverBuff.ActiveFlyweight = twin_flyweights;
                                    
                                Logic.NEvent.Static.GameWorld.OnBuyFeverBuff(twin_data);
                            }
                        }
                    }
                }
            }
        }
    }
}
