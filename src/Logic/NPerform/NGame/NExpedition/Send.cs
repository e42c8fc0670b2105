/*
 * Client-to-server commands for expedition NPC interaction. Each class stores an NPC handle;
 * Execute writes the handle after the packet code and posts the Writer on the entity channel. The
 * static Send helpers build a command and execute it in one call. Replies arrive at the handlers
 * with the same codes in the NExpedition Recv.cs file.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NExpedition
{
    public class QA_Enter : ICommand
    {
        /// <summary>
        /// The description ends after the colon and does not include the handle.
        /// </summary>
        public string Description { get { return string.Format("Expedition.QA_Enter : "); } }

        private uint npcHandle;

        public QA_Enter(uint npcHandle)
        {
            this.npcHandle = npcHandle;
        }

        public void Execute()
        {
            // Same code as the QA_Enter reply handler, which reads Success, PlayerId and Result.
            Writer writer = new Writer(268636161u);
            writer.Write(this.npcHandle);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(uint npcHandle)
        {
            QA_Enter command = new QA_Enter(npcHandle);
            command.Execute();
        }
    }

    public class QA_OpenInfo : ICommand
    {
        public string Description { get { return string.Format("Expedition.QA_OpenInfo : "); } }

        private uint npcHandle;

        public QA_OpenInfo(uint npcHandle)
        {
            this.npcHandle = npcHandle;
        }

        public void Execute()
        {
            // Same code as the QA_OpenInfo reply handler, which reads Success, Level and Result.
            Writer writer = new Writer(268636160u);
            writer.Write(this.npcHandle);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(uint npcHandle)
        {
            QA_OpenInfo command = new QA_OpenInfo(npcHandle);
            command.Execute();
        }
    }
}
