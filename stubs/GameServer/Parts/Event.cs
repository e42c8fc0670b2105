// Stands in for the game server's event part (the event packets of Logic.NProtocol.NState.NRun.NOperate):
// the coupon, whose serials the stand-in knows (each gives money and items of the shipped tables into
// the bag once an account); an unknown serial, one the account used already, or a bag without room is
// refused with its code.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Operate;

namespace GameServer.Parts
{
    public class Event : IPart
    {
        /// <summary>
        /// Refusals of a coupon, shown by the client as the language row of the code.
        /// </summary>
        public const uint ErrorCouponUnknown = 0x10036001u;
        public const uint ErrorCouponUsed = 0x10036002u;
        public const uint ErrorCouponBagFull = 0x10036003u;

        /// <summary>
        /// The known serials: money, item row and count.
        /// </summary>
        private static readonly Dictionary<string, int[]> couponTree = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "WELCOME2024", new int[] { 1000, 23111, 5 } },
        };

        private Server server;
        /// <summary>
        /// The serials each account (by login ID) has used.
        /// </summary>
        private Dictionary<string, HashSet<string>> usedTree = new Dictionary<string, HashSet<string>>();

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_Coupon, QA_Coupon);
        }

        /// <summary>
        /// Reads the serial and the platform token; a known serial unused by the account gives its
        /// money and items in one item transaction, then the answer.
        /// </summary>
        private string QA_Coupon(Session session, Reader reader)
        {
            string serial;
            string token;
            reader.Read(out serial);
            reader.Read(out token);
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(Code.QA_Coupon, World.ErrorUnknown, "no character in the field");
            }
            int[] reward;
            if (false == couponTree.TryGetValue(serial, out reward))
            {
                return session.Refuse(Code.QA_Coupon, ErrorCouponUnknown, "no coupon " + serial);
            }
            HashSet<string> used;
            if (false == usedTree.TryGetValue(session.Account.ID, out used))
            {
                used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                usedTree[session.Account.ID] = used;
            }
            if (used.Contains(serial))
            {
                return session.Refuse(Code.QA_Coupon, ErrorCouponUsed, "coupon " + serial + " used already");
            }
            if (false == Items.Fits(character, (ushort)reward[1], reward[2]))
            {
                return session.Refuse(Code.QA_Coupon, ErrorCouponBagFull, "bag full for coupon " + serial);
            }
            used.Add(serial);
            Items.Transaction transaction = new Items.Transaction(character);
            character.Money += reward[0];
            transaction.SetMoney(character.Money);
            Items.Put(server.World, character, (ushort)reward[1], reward[2], transaction);
            transaction.Send(session);
            session.Send(Session.Ack(Code.QA_Coupon));
            return string.Format("{0} used coupon {1}: money {2}, item {3} x{4}", character.Name, serial, character.Money, reward[1], reward[2]);
        }
    }
}
