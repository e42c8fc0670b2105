/*
 * Sends a handle and a chat index under the World CN_PetChat code. Unlike most of these commands
 * it sends no tick, and Execute writes the two fields in constructor order.
 */
using System;

using Swift.Infra.Network.Packet;



namespace Logic.NPerform.NGame.NWorld
{
    public class CN_PetChat : ICommand
    {
        uint handle;
        ushort chatIndex;

        #region ICommand 상속
        public CN_PetChat(uint handle, ushort chatIndex)
        {
            this.handle = handle;
            this.chatIndex = chatIndex;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_PetChat {0} {1}", handle, chatIndex);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_PetChat);
            // The layout is the uint handle followed by the ushort chatIndex.
            w.Write(handle);
            w.Write(chatIndex);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(uint handle, ushort chatIndex)
        {
            CN_PetChat c = new CN_PetChat(handle, chatIndex);
            c.Execute();
        }
        #endregion
    }
}
