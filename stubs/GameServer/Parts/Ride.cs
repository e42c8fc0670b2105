// Stands in for the game server's riding (the ride requests of Logic.NProtocol.NState.NRun.NSkill):
// a character wearing a vehicle (an Item.csv row with Vehicle columns, worn in its suit) mounts it
// (QA_RideEnter, answered with the rider and the vehicle) and gets off (QA_RideLeave, or at a
// navigation's end, where the client stands it on foot); the rider and those around it see its
// action's extra change to the ride and back (NWorld.SN_ActionExtra).
// Asked without a worn vehicle, or to leave a ride it is not on, the request is refused.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Skill;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Ride : IPart
    {
        /// <summary>
        /// The action extras as Action.DeserializeExtra reads them: none (Normal) and the ride.
        /// </summary>
        private const byte ExtraNormal = 1;
        private const byte ExtraRide = 4;

        private Server server;
        // The item indexes of the vehicles (not chairs) of the Item sheet.
        private readonly HashSet<ushort> vehicleSet = new HashSet<ushort>();
        // The vehicle each riding character is on, by character number.
        private readonly Dictionary<long, ushort> ridingTree = new Dictionary<long, ushort>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string chair;
                if (row.TryGetValue("Vehicle.Chair", out chair) && "false" == chair)
                {
                    vehicleSet.Add(ushort.Parse(row["Index"]));
                }
            }
            server.Game(Code.QA_RideEnter, QA_RideEnter);
            server.Game(Code.QA_RideLeave, QA_RideLeave);
            // A character joins the field on foot.
            server.OnJoinField(session => ridingTree.Remove(session.Character.No));
            // The client stands its player on foot at a navigation's end, and asks nothing: so does
            // the server, shown to it and those around it after the ride's own action.
            server.OnFinishNavigate(session =>
            {
                ushort index;
                if (!ridingTree.Remove(session.Character.No, out index))
                {
                    return null;
                }
                return string.Format(", off vehicle {0} at its end, shown to {1}", index, Show(session, extra => extra.Write(ExtraNormal)));
            });
        }

        /// <summary>
        /// The rider's action extra to it and those around it; returns how many others saw it.
        /// </summary>
        private int Show(Session session, Action<Writer> extra)
        {
            List<Session> to = Field.Neighbours(server, session);
            to.Add(session);
            foreach (Session other in to)
            {
                Writer writer = new Writer(WorldCode.SN_ActionExtra);
                writer.Write(session.Character.Handle);
                extra(writer);
                other.Send(writer);
            }
            return to.Count - 1;
        }

        private string QA_RideEnter(Session session, Reader reader)
        {
            int rideType;
            reader.Read(out rideType);
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return session.Refuse(Code.QA_RideEnter, World.ErrorUnknown, "no character in the field");
            }
            Item vehicle = character.Suit.Find(item => vehicleSet.Contains(item.Index));
            if (null == vehicle || ridingTree.ContainsKey(character.No))
            {
                return session.Refuse(Code.QA_RideEnter, World.ErrorUnknown, string.Format("{0} wears no vehicle or rides already", character.Name));
            }
            ridingTree[character.No] = vehicle.Index;
            Writer writer = Session.Ack(Code.QA_RideEnter);
            writer.Write(character.Handle);
            writer.Write(vehicle.Index);
            session.Send(writer);
            ulong tick = (ulong)Environment.TickCount64;
            int seen = Show(session, extra =>
            {
                extra.Write(ExtraRide);
                extra.Write(tick);
                extra.Write(vehicle.Index);
            });
            return string.Format("{0} rides vehicle {1} (ride type {2}), shown to {3}", character.Name, vehicle.Index, rideType, seen);
        }

        private string QA_RideLeave(Session session, Reader reader)
        {
            Character character = session.Character;
            ushort index;
            if (null == character || !ridingTree.TryGetValue(character.No, out index))
            {
                return session.Refuse(Code.QA_RideLeave, World.ErrorUnknown, "not riding");
            }
            ridingTree.Remove(character.No);
            Writer writer = Session.Ack(Code.QA_RideLeave);
            writer.Write(character.Handle);
            session.Send(writer);
            int seen = Show(session, extra => extra.Write(ExtraNormal));
            return string.Format("{0} gets off vehicle {1}, shown to {2}", character.Name, index, seen);
        }
    }
}
