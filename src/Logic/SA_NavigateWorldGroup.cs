/*
 * Starts a world-group navigation from the server's reply. On success it reads a start index and a
 * target binary index, looks both up in the world BinaryContainer, and raises
 * GameWorld.OnStartNavigateWorld with the two flyweights. On failure it clears the user's
 * NavigateWorld control flag and returns, so no navigation begins.
 */
using System;
using Swift.Infra;
using Logic.NTable.NFlyweight.NWorld;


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
                    class SA_NavigateWorldGroup : IPacket
                    {
                        public SA_NavigateWorldGroup()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SA_NavigateWorldGroup; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            /* virtual bool NavigateWorldGroup(ushort _world_index, ushort _target_world_binary) = 0;
                                Result	
                                5			
                                ushort	WorldIndex	고렘 이동시 : 현재 시작 월드 index / 특수 이동시 : 시작 월드의 field index
                                ushort	TargetWorldBinary	타겟 월드의 워드 밥 플라이웨이트 index
                             */
                            const Boolean ret = true;

                            using (Code.Ack result = new Code.Ack(reader))
                            {
                                if (false == result.Success)
                                {
                                    // Clearing this flag is the only state this handler changes on
                                    // failure.
                                    Logic.Static.Entity.User.Property.Control.NavigateWorld = false;
                                    return; // error.
                                }

                                Boolean succ;

                                UInt16 outWorldIndex;
                                succ = reader.Read(out outWorldIndex);

                                UInt16 outTargetWorldBinary;
                                succ = reader.Read(out outTargetWorldBinary);
                                // succ is overwritten by the second read, so this assert covers
                                // the target index.
                                Trace.Assert(ret == succ);

                                // 현재 월드와 타겟 월드의 플라이 웨이트를 찾기.
                                World.BinaryFlyweight outWorldFlyweight = World.Static.Instance.BinaryContainer.SearchIndex(outWorldIndex);
                                // SearchIndex returns null for an index not in the container; the
                                // asserts report a null lookup for either index before the event
                                // is raised.
                                Trace.Assert(null != outWorldFlyweight);

                                // The target index is looked up in the same BinaryContainer as the
                                // start index.
                                World.BinaryFlyweight outTargetWorldFlyweight = World.Static.Instance.BinaryContainer.SearchIndex(outTargetWorldBinary);
                                Trace.Assert(null != outTargetWorldFlyweight);

                                // 월드 이동을 시작한다.
                                Logic.NEvent.Static.GameWorld.OnStartNavigateWorld(outWorldFlyweight, outTargetWorldFlyweight);
                            }
                        }
                    }
                }
            }
        }
    }
}
