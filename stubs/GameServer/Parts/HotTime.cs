// Stands in for the game server's hot times (Logic.NProtocol.NState.NRun.NOperate's SN_HotTime): the
// bonus times an operator starts (here the develop console's "Event HotTime <type> <percent>", for
// an hour), told to every character in the field and to each as it joins the field; the fights give
// the experience hot time's bonus (Logic.HotTimeType.Type.Etc_Percent_Add_Exp).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Operate;

namespace GameServer.Parts
{
    public class HotTime : IPart
    {
        private class Running
        {
            public int Id;
            public int Type;
            public int Percent;
            public DateTime Start;
            public DateTime End;
        }

        private Server server;
        private int lastId;
        /// <summary>
        /// The running hot times by their type.
        /// </summary>
        private readonly SortedDictionary<int, Running> runningTree = new SortedDictionary<int, Running>();

        public void Register(Server server)
        {
            this.server = server;
            server.OnJoinField(send);
        }

        /// <summary>
        /// The bonus percent of a running hot time of that type, 0 with none.
        /// </summary>
        public int Percent(int type)
        {
            Running running;
            return runningTree.TryGetValue(type, out running) && DateTime.Now < running.End ? running.Percent : 0;
        }

        /// <summary>
        /// Starts (or renews) the hot time of that type for an hour and tells those in the field.
        /// </summary>
        public int Start(int type, int percent)
        {
            DateTime now = DateTime.Now;
            runningTree[type] = new Running { Id = ++lastId, Type = type, Percent = percent, Start = now, End = now.AddHours(1) };
            List<Session> told = server.Sessions(EKind.Game).FindAll(session => null != session.Character && session.Character.InField);
            told.ForEach(send);
            return told.Count;
        }

        /// <summary>
        /// SN_HotTime: the running hot times, each its number, type, percent, two unused numbers,
        /// its start and end.
        /// </summary>
        private void send(Session session)
        {
            List<Running> list = new List<Running>();
            Writer writer = new Writer(Code.SN_HotTime);
            foreach (Running running in runningTree.Values)
            {
                if (DateTime.Now < running.End)
                {
                    list.Add(running);
                }
            }
            writer.Write(list.Count);
            foreach (Running running in list)
            {
                writer.Write(running.Id);
                writer.Write(running.Type);
                writer.Write(running.Percent);
                writer.Write(0L);
                writer.Write(0L);
                writer.Write(running.Start);
                writer.Write(running.End);
            }
            session.Send(writer);
        }
    }
}
