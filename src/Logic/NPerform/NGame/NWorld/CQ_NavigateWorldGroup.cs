/*
 * Sends a navigation request made of a dummy table index, then a byte count, then the indices of a
 * list of warp table entries, under the World CQ_NavigateWorldGroup code. After posting, Execute
 * sets the user's NavigateWorld control flag. Either input may be null: a null dummy sends index
 * 0, and a null list sends a count of 0 with no entries.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Logic.NTable;
using Flyweight = Logic.NTable.NFlyweight.NWorld.Warp.Flyweight;
using BinaryFlyweight = Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight;


namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_NavigateWorldGroup : ICommand
    {
        List<Flyweight> warpList;
        BinaryFlyweight dummyFlyweight;

        #region ICommand »ó¼Ó
        public CQ_NavigateWorldGroup(List<Flyweight> warpList,BinaryFlyweight dummyFlyweight)
        {
            this.warpList = warpList;
            this.dummyFlyweight = dummyFlyweight;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CQ_NavigateWorldGroup warpList");
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CQ_NavigateWorldGroup);
            ushort index = (ushort)0;
            if (dummyFlyweight != null)
                index = dummyFlyweight.Index;
            w.Write(index);

            byte size = (byte)0;
            if (warpList != null)
            {
                // The count is a single byte written before the entries. For example, with 3
                // warps, the payload after the dummy index is 3 followed by three ushort indices.
                size = (byte)warpList.Count;
                w.Write(size);
                foreach (var iter in warpList)
                {
                    ushort warpIndex = iter.Index.Value;
                    w.Write(warpIndex);
                }
            }
            else
            {
                w.Write(size);
            }
            Logic.Static.Entity.Channel.Post(w);
            // The flag is raised right after Post, not when a server reply arrives.
            Logic.Static.Entity.User.Property.Control.NavigateWorld = true;
        }
        #endregion
        #region static
        public static void Send(List<Flyweight> warpList,BinaryFlyweight dummyFlyweight)
        {
            CQ_NavigateWorldGroup c = new CQ_NavigateWorldGroup(warpList,dummyFlyweight);
            c.Execute();
        }
        #endregion
    }
}
