/*
 * Keeps balloon resources keyed by table index. The constructor starts loading the entry for index
 * 1 and stores it under its flyweight's Index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NHud
{
    public class ChatBalloonResourcePool
    {
        public Dictionary<int, ChatBalloonResourceInfo> Pool = new Dictionary<int, ChatBalloonResourceInfo>();

        public ChatBalloonResourcePool()
        {
            ChatBalloonResourceInfo resource = new ChatBalloonResourceInfo(1, false);
            this.Pool.Add((int)resource.flyweight.Index.Value, resource);
        }
    }
}
