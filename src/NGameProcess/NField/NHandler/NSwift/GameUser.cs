using ChatData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatType = NGameObject.NControl.NChat.Type;
using Chat = NGameProcess.NField.NFunction.NChat.Chat;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Receives the user's events in the field: the chat's messages reach the chat; the user's
    /// other events are answered as the lobby's handler answers them.
    /// </summary>
    internal class GameUser : NLobby.NHandler.NSwift.GameUser, Logic.NEvent.IGameUser
    {
        public GameUser()
        {
        }

        private static void AddChat(ChatType type, ulong charNo, uint agentHandle, string name, string message)
        {
            ChatData chatData = new ChatData();
            chatData.Type = type;
            chatData.CharNo = charNo;
            chatData.AgentHandle = agentHandle;
            chatData.Name = name;
            chatData.Msg = message;
            AddChat(chatData);
        }

        /// <summary>
        /// Keeps the message; one from somebody else marks the chat button new.
        /// </summary>
        private static void AddChat(ChatData chatData)
        {
            Chat.Add(chatData);
            if (chatData.CharNo != Logic.Static.Entity.User.Property.Player.CharNo)
                Chat.NewChatActive(true, chatData.Type);
        }

        /// <summary>
        /// A message said aloud: it goes to the chat and over the speaker's head for the time its
        /// job gives a balloon (milliseconds).
        /// </summary>
        public new void ReceiveChatMessage(Logic.NFeature.IAgent agent, ulong agentCharNo, string message)
        {
            AddChat(ChatType.General, agentCharNo, agent.Handle, agent.Property.Player.CharName, message);

            NGameObject.NObject.NField.Agent objectAgent = agent.Pair as NGameObject.NObject.NField.Agent;
            if (null == objectAgent)
                return;

            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = agent.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            Chat.ShowBubble(objectAgent, message, jobFlyweight.ChatShowTime.Value / 1000);
        }

        public new void ReceiveChatPartyMessage(ulong charNo, uint agentHandle, string name, string message)
        {
            AddChat(ChatType.Party, charNo, agentHandle, name, message);
        }

        /// <summary>
        /// A whisper, received or sent by the player (recvCharName names whom it went to).
        /// </summary>
        public new void ReceiveChatWhisperMessage(ulong senderCharNo, string senderName, string message, string recvCharName)
        {
            ChatData chatData = new ChatData();
            chatData.Type = ChatType.Whisper;
            chatData.CharNo = senderCharNo;
            chatData.Name = senderName;
            chatData.Msg = message;
            chatData.Whisper.IsWhisperMessage = true;
            chatData.Whisper.ToName = recvCharName;
            AddChat(chatData);
        }

        public new void ReceiveChatGuildMessage(ulong senderCharNo, string senderName, string message)
        {
            AddChat(ChatType.Guild, senderCharNo, 0, senderName, message);
        }
    }
}
