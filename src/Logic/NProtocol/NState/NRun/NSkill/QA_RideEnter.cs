/*
 * Handles the answer to a mount request. On success it reads the rider handle and item index and
 * resolves the item entry. For the local user it picks the ride type: the item-set vehicle when
 * the item is the suit's set vehicle, otherwise the item's vehicle data from the matching equipped
 * slot decides between general vehicle and chair. It then refreshes stats and raises the
 * ride-enter event. For any other handle it only raises the event with the agent from the
 * container.
 */
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NItem;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class QA_RideEnter : IPacket
    {
        public QA_RideEnter() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.QA_RideEnter;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false) { return; }

                bool OK;

                uint handle;
                OK = reader.Read(out handle);
                Swift.Infra.Trace.Assert(T == OK);

                ushort itemIndex;
                OK = reader.Read(out itemIndex);
                Swift.Infra.Trace.Assert(T == OK);

                Item.BinaryFlyweight flyweight = Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
                Swift.Infra.Trace.Assert(null != flyweight);

                if (Logic.Static.Entity.User.Handle == handle)
                {
                    NFeature.NProperty.Suit suit = Logic.Static.Entity.User.Property.Suit;


                    // SetItemVehicle is compared by reference with the resolved entry; when it is
                    // unset this branch is skipped and the slot scan decides.
                    if (null != suit.SetItemVehicle && suit.SetItemVehicle == flyweight)
                    {
                        suit.RideType = NFeature.NProperty.Suit.VehicleType.ItemSet_Vehicle;
                    }
                    else
                    {
                        Dictionary<ulong, Suit.Slot> tree = suit.SlotTree;
                        using (var enu = tree.GetEnumerator())
                        {
                            // Every slot is visited and each match writes RideType, so with
                            // several matching slots the last one wins; with no match RideType
                            // keeps its previous value.
                            while (enu.MoveNext() == true)
                            {
                                NFeature.NProperty.Suit.Slot slot = enu.Current.Value;

                                if(flyweight != slot.Item.Base.Flyweight)
                                {
                                    continue;
                                }

                                // A slot holding the item is still skipped when the item has no
                                // vehicle data.
                                if (true == flyweight.Vehicle.Null)
                                {
                                    continue;
                                }

                                if(flyweight.Vehicle.Chair == false)
                                {
                                    suit.RideType = NFeature.NProperty.Suit.VehicleType.General_Vehicle;
                                }
                                else
                                {
                                    suit.RideType = NFeature.NProperty.Suit.VehicleType.Chair;
                                }
                            }
                        }
                    }

                    Logic.Static.Entity.User.Property.Battler.OnChanged();
                    Logic.NEvent.Static.GameWorld.OnRideEnter(Logic.Static.Entity.User,flyweight);
                }
                else
                {
                    NFeature.IAgent agent = NFeature.NAgent.Static.Container.Search(handle);
                    // Other agents get neither a ride type nor a stat refresh here, only the
                    // event.
                    Logic.NEvent.Static.GameWorld.OnRideEnter(agent,flyweight);
                }
            }
        }
    }
}
