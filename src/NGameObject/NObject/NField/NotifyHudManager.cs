/*
 * Queues HUD notifications, such as skill or duty events, and hands them out one at a time, each
 * with an end time. Every notice goes into one FIFO queue. Notices flagged `ForceNotify` can be
 * pulled ahead through `ForceNotifyPop`, which moves them into a separate queue while keeping the
 * rest in order. Each entry carries optional icon, effect and message parts, each marked by its
 * own `Use` flag.
 */
#region Usings
using System.Collections.Generic;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NMessage;



#endregion

namespace NGameObject.NObject.NField
{
    public class NotifyHudManager
    {
        /// <summary>
        /// Set when a force notice is inserted. It is cleared only when `ForceNotifyPop` finds no
        /// force notice left.
        /// </summary>
        private bool existForceNotify;
        private Queue<INotifyData> queue = new Queue<INotifyData>();

        private Queue<INotifyData> forceNotifyQueue = new Queue<INotifyData>();
        private Queue<INotifyData> tempqueue = new Queue<INotifyData>();

        public INotifyData FocusData { get; set; }

        /// <summary>
        /// A parameterless constructor marks the part as absent (`Use` false). The full constructor
        /// marks it present. `EffectData` and `MessageData` follow the same pattern.
        /// </summary>
        public class DynamicData
        {
            public DynamicData(bool useFrame, string iconName, string texturePath)
            {
                this.Use = true;
                this.UseFrame = useFrame;
                this.IconName = iconName;
                this.TexturePath = texturePath;
            }

            public DynamicData()
            {
                this.Use = false;
            }

            public bool Use { get; private set; }
            public bool UseFrame { get; private set; }
            public string IconName { get; private set; }
            public string TexturePath { get; private set; }
        }

        public class EffectData
        {
            public EffectData(string path, string animName)
            {
                this.Use = true;
                this.Path = path;
                this.AnimName = animName;
            }

            public EffectData()
            {
                this.Use = false;
            }

            public bool Use { get; private set; }
            public string Path { get; private set; }
            public string AnimName { get; private set; }
        }

        public class MessageData
        {
            public MessageData(string message, ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight messageType)
            {
                this.Use = true;
                this.Message = message;
                this.MessageType = messageType;
            }

            public MessageData()
            {
                this.Use = false;
            }

            public bool Use { get; private set; }
            public string Message { get; private set; }
            public ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight MessageType { get; private set; }
        }


        /// <summary>
        /// `IsStart` and `EndTime` are mutable so the HUD can track display progress. `Pop` and
        /// `ForceNotifyPop` set `EndTime`.
        /// </summary>
        public interface INotifyData
        {
            DynamicData DynamicData { get; }
            EffectData EffectData { get; }
            MessageData MessageData { get; }
            string Name { get; }
            bool IsStart { get; set; }
            float EndTime { get; set; }
            int TimeLength { get; }
            bool ForceNotify { get; }
        }

        /// <summary>
        /// Skill notice with an icon loaded from the skill shop icon texture folder, no effect, and
        /// a system message.
        /// </summary>
        public class Skill : INotifyData
        {
            public Skill(string name, string iconName, int timeLength, string systemMsg, ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight systemMsgType, bool forceNotify = false)
            {
                this.DynamicData = new DynamicData(true, iconName, "DynamicTexture/SkillShopIcon/");
                this.EffectData = new EffectData();
                this.MessageData = new MessageData(systemMsg, systemMsgType);

                this.Name = name;
                this.TimeLength = timeLength;
                this.ForceNotify = forceNotify;
                this.IsStart = false;
            }

            public DynamicData DynamicData { get; private set; }
            public EffectData EffectData { get; private set; }
            public MessageData MessageData { get; private set; }
            public string Name { get; private set; }
            public bool IsStart { get; set; }
            public float EndTime { get; set; }
            public int TimeLength { get; private set; }
            public bool ForceNotify { get; private set; }
        }

        /// <summary>
        /// Duty notice with an effect animation and a system message, but no icon.
        /// </summary>
        public class Duty : INotifyData
        {
            public enum EType
            {
                Start,
                Complete,
            }

            public Duty(string name, int timeLength, string effectPath, string animName, string systemMsg, ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight systemMsgType, bool forceNotify = false)
            {
                this.DynamicData = new DynamicData();
                this.EffectData = new EffectData(effectPath, animName);
                this.MessageData = new MessageData(systemMsg, systemMsgType);

                this.Name = name;
                this.TimeLength = timeLength;
                this.ForceNotify = forceNotify;
                this.IsStart = false;
            }

            public DynamicData DynamicData { get; private set; }
            public EffectData EffectData { get; private set; }
            public MessageData MessageData { get; private set; }
            public string Name { get; private set; }
            public bool IsStart { get; set; }
            public float EndTime { get; set; }
            public int TimeLength { get; private set; }
            public bool ForceNotify { get; private set; }
        }

        /// <summary>
        /// Force notices also go into the normal queue. `Pop` can return them in insertion order
        /// unless `ForceNotifyPop` moves them out first.
        /// </summary>
        public void Insert(INotifyData data)
        {
            if (data.ForceNotify)
            {
                existForceNotify = true;
            }

            queue.Enqueue(data);
        }

        /// <summary>
        /// Returns null when empty. `EndTime` is the current `Time.realtimeSinceStartup` plus
        /// `TimeLength`. Example: popping at 12.5 with a length of 3 gives an end time of 15.5.
        /// </summary>
        public INotifyData Pop()
        {
            if (0 == queue.Count)
            {
                return null;
            }

            INotifyData notifyData = queue.Dequeue();
            notifyData.EndTime = Time.realtimeSinceStartup + notifyData.TimeLength;
            return notifyData;
        }

        /// <summary>
        /// Splits the main queue only when the force queue is empty and a force notice was
        /// inserted. Example: queue [a, F1, b, F2] becomes force queue [F1, F2] and main queue [a,
        /// b]. Force notices inserted while the force queue still holds entries stay in the main
        /// queue until it drains.
        /// </summary>
        public INotifyData ForceNotifyPop()
        {
            if ((0 == forceNotifyQueue.Count) && existForceNotify)
            {
                Queue<INotifyData>.Enumerator iterator; 
               
                iterator = queue.GetEnumerator();
                while (iterator.MoveNext())
                {
                    INotifyData data = iterator.Current;
                    if(data.ForceNotify)
                    {
                         forceNotifyQueue.Enqueue(data);
                    }
                    else
                    {
                         // Non-force notices are collected in `tempqueue` and copied back after
                         // `queue.Clear()`, preserving their original order.
                         tempqueue.Enqueue(data);
                    }
                }

                queue.Clear();
               
                iterator = tempqueue.GetEnumerator();
               
                while (iterator.MoveNext())
                {
                    INotifyData data = iterator.Current;
          
                    queue.Enqueue(data);
                }

                tempqueue.Clear();
            }

            if (0 == forceNotifyQueue.Count)
            {
                existForceNotify = false;
                return null;
            }

            INotifyData notifyData = forceNotifyQueue.Dequeue();
            notifyData.EndTime = Time.realtimeSinceStartup + notifyData.TimeLength;
            return notifyData;
        }

        /// <summary>
        /// Counts only the main queue. Notices already moved to the force queue are not included.
        /// </summary>
        public int GetCount()
        {
            return queue.Count;
        }
    }
}
