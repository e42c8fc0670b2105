/*
 * Chat message builder: Build fills a ChatListItem from a ChatData entry, and UpdateTime takes
 * that list item with a receive DateTime; both types come in through aliases.
 */
using System;

using ChatMessageData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatListItem = NGameObject.NControl.NChat.ChatListItem;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NChat
            {
                public interface IMessage
                {
                    void Build(ChatListItem listItem, ChatMessageData chatData);
                    void UpdateTime(ChatListItem listItem, DateTime receiveTime);
                }
            }
        }
    }
}
