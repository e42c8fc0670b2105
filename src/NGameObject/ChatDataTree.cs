/*
 * Keeps recent chat messages in a dictionary ordered by key and capped at a caller-given count.
 * ChatData holds one message: sender, text, type, receive time and nested guild, elite, party,
 * expedition, themed-dungeon, megaphone and whisper payloads. Each nested class has a default
 * constructor that sets zero, false or empty values and a copy constructor that copies every
 * property. Add stamps each message with the next value of a static counter shared by every
 * ChatDataTree, inserts it, and when the count goes over the limit drops the entry with the
 * smallest key. Remove deletes one entry by key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject
{
    namespace NControl
    {
        namespace NChat
        {
            public class ChatDataTree
            {
                /// <summary>
                /// Orders ChatData objects by Key, ascending, returning -1, 0 or 1 rather than a
                /// subtraction result, so large uint keys cannot overflow an int difference.
                /// </summary>
                public class KeySort : IComparer<ChatData>
                {
                    public int Compare(ChatData left, ChatData right)
                    {
                        // Example: a message with Key 3 compared with one with Key 7 gives -1, so
                        // the one with Key 3 sorts first.
                        if (left.Key < right.Key)
                            return -1;
                        else if (left.Key > right.Key)
                            return 1;
                        else
                            return 0;
                    }
                }

                public class GuildInvite
                {
                    public GuildInvite()
                    {
                        GuildNo = 0;
                        GuildMaxCount = 0;
                    }
                    public GuildInvite(GuildInvite guildInvite)
                    {
                        GuildNo = guildInvite.GuildNo;
                        GuildMaxCount = guildInvite.GuildMaxCount;
                    }

                    public ulong GuildNo { get; set; }
                    public int GuildMaxCount { get; set; }
                }

                public class EliteInvite
                {
                    public EliteInvite()
                    {
                        EliteIndex = 0;
                        InfraIndex = 0;
                        WorldHandle = 0;
                        WorldFrame = 0;
                    }
                    public EliteInvite(EliteInvite eliteInvite)
                    {
                        EliteIndex = eliteInvite.EliteIndex;
                        InfraIndex = eliteInvite.InfraIndex;
                        WorldHandle = eliteInvite.WorldHandle;
                        WorldFrame = eliteInvite.WorldFrame;
                    }

                    public int EliteIndex { get; set; }
                    public ushort InfraIndex { get; set; }
                    public uint WorldHandle { get; set; }
                    public uint WorldFrame { get; set; }
                }

                public class PartyInvite
                {
                    public PartyInvite()
                    {
                        PartyFrame = 0;
                        infraIndex = 0;
                        channelIndex = 0;
                        partyExp = false;
                    }
                    public PartyInvite(PartyInvite partyInvite)
                    {
                        PartyFrame = partyInvite.PartyFrame;
                        infraIndex = partyInvite.infraIndex;
                        channelIndex = partyInvite.channelIndex;
                        partyExp = partyInvite.partyExp;
                    }

                    public uint PartyFrame { get; set; }
                    public ushort infraIndex { get; set; }
                    public ushort channelIndex { get; set; }
                    public bool partyExp { get; set; }
                }

                public class Megaphone
                {
                    public Megaphone()
                    {
                        Channel = string.Empty;
                        Use = false;
                        Color = Color.white;
                        // A megaphone made with the default constructor still has white as its
                        // colour and a fixed icon string, with Use false and an empty channel.
                        Icon = "chat_talk_megapgone_icon";
                    }
                    public Megaphone(Megaphone megaphone)
                    {
                        Channel = megaphone.Channel;
                        Use = megaphone.Use;
                        // UnityEngine.Color is a struct, so this assignment copies the colour
                        // value.
                        Color = megaphone.Color;
                        Icon = megaphone.Icon;
                    }

                    public bool Use { get; set; }
                    public string Channel { get; set; }
                    public Color Color { get; set; }
                    public string Icon { get; set; }
                }

                public class Whisper
                {
                    public Whisper()
                    {
                        IsWhisperMessage = false;
                        ToName = string.Empty;
                    }
                    public Whisper(Whisper whisper)
                    {
                        IsWhisperMessage = whisper.IsWhisperMessage;
                        ToName = whisper.ToName;
                    }

                    public bool IsWhisperMessage { get; set; }
                    public string ToName { get; set; }
                }

                public class ExpeditionInvite
                {
                    public ExpeditionInvite()
                    {
                        ExpeditionIndex = 0;
                        ModeIndex = 0;
                        ExpeditionNo = 0;
                        InfraIndex = 0;
                    }
                    public ExpeditionInvite(ExpeditionInvite expeditionInvite)
                    {
                        ExpeditionIndex = expeditionInvite.ExpeditionIndex;
                        ModeIndex = expeditionInvite.ModeIndex;
                        ExpeditionNo = expeditionInvite.ExpeditionNo;
                        InfraIndex = expeditionInvite.InfraIndex;
                    }

                    public int ExpeditionIndex { get; set; }
                    public int ModeIndex { get; set; }
                    public long ExpeditionNo { get; set; }
                    public ushort InfraIndex { get; set; }
                }

                public class ThemaDungeonInvite
                {
                    public ThemaDungeonInvite()
                    {
                        DungeonIndex = 0;
                        ModeIndex = 0;
                        DungeonNo = 0;
                        InfraIndex = 0;
                    }
                    public ThemaDungeonInvite(ThemaDungeonInvite dungeonInvite)
                    {
                        DungeonIndex = dungeonInvite.DungeonIndex;
                        ModeIndex = dungeonInvite.ModeIndex;
                        DungeonNo = dungeonInvite.DungeonNo;
                        InfraIndex = dungeonInvite.InfraIndex;
                    }

                    public int DungeonIndex { get; set; }
                    public int ModeIndex { get; set; }
                    public long DungeonNo { get; set; }
                    public ushort InfraIndex { get; set; }
                }

                /// <summary>
                /// One chat entry as stored in ChatDataTree. Every nested payload object is created
                /// up front, so code reading a message of any Type can read its fields without a
                /// null check. Only ShowItem starts as null.
                /// </summary>
                public class ChatData
                {
                    public ChatData()
                    {
                        Key = 0;
                        FormatType = FormatType.All;
                        Type = Type.All;
                        ThemaDungeonType = ThemaDungeonType.NetPyramid;
                        CharNo = 0;
                        AgentHandle = 0;
                        Name = string.Empty;
                        Msg = string.Empty;
                        // The receive time is taken once, from the server clock converted to local
                        // time, when the object is built. A message built later with the copy
                        // constructor keeps the source's time instead of taking a new one.
                        ReceiveTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                        GuildInvite = new GuildInvite();
                        EliteInvite = new EliteInvite();
                        PartyInvite = new PartyInvite();
                        Megaphone = new Megaphone();
                        ExpeditionInvite = new ExpeditionInvite();
                        ThemaDungeonInvite = new ThemaDungeonInvite();
                        Whisper = new Whisper();
                        ShowItem = null;
                    }
                    /// <summary>
                    /// Produces a deep copy of the nested payload objects by passing each one
                    /// through its own copy constructor. Changing an invite on the copy does not
                    /// change the original. Name and Msg are immutable strings, so sharing them is
                    /// harmless.
                    /// </summary>
                    public ChatData(ChatData chatData)
                    {
                        Key = chatData.Key;
                        FormatType = chatData.FormatType;
                        Type = chatData.Type;
                        ThemaDungeonType = chatData.ThemaDungeonType;
                        CharNo = chatData.CharNo;
                        AgentHandle = chatData.AgentHandle;
                        Name = chatData.Name;
                        Msg = chatData.Msg;
                        ReceiveTime = chatData.ReceiveTime;
                        GuildInvite = new GuildInvite(chatData.GuildInvite);
                        EliteInvite = new EliteInvite(chatData.EliteInvite);
                        PartyInvite = new PartyInvite(chatData.PartyInvite);
                        Megaphone = new Megaphone(chatData.Megaphone);
                        ExpeditionInvite = new ExpeditionInvite(chatData.ExpeditionInvite);
                        ThemaDungeonInvite = new ThemaDungeonInvite(chatData.ThemaDungeonInvite);
                        Whisper = new Whisper(chatData.Whisper);
                        // ShowItem is assigned directly instead of going through a copy
                        // constructor like the other nested objects.
                        ShowItem = chatData.ShowItem;
                    }

                    /// <summary>
                    /// Stays 0 until ChatDataTree.Add overwrites it with the next counter value.
                    /// </summary>
                    public uint Key { get; set; }
                    public FormatType FormatType { get; set; }
                    public Type Type { get; set; }
                    public ThemaDungeonType ThemaDungeonType { get; set; }
                    public ulong CharNo { get; set; }
                    public uint AgentHandle { get; set; }
                    public string Name { get; set; }
                    public string Msg { get; set; }
                    public System.DateTime ReceiveTime { get; set; }
                    public GuildInvite GuildInvite { get; set; }
                    public EliteInvite EliteInvite { get; set; }
                    public PartyInvite PartyInvite { get; set; }
                    public Megaphone Megaphone { get; set; }
                    public ExpeditionInvite ExpeditionInvite { get; set; }
                    public ThemaDungeonInvite ThemaDungeonInvite { get; set; }
                    public Whisper Whisper { get; set; }
                    public Logic.NFeature.Item ShowItem { get; set; }
                }

                private KeySort keySort = new KeySort();
                /// <summary>
                /// Static and public, so all ChatDataTree instances draw from one sequence and keys
                /// stay unique across them. Any code can read or reset it. The sequence starts at
                /// 0.
                /// </summary>
                public static uint key = 0;
                /// <summary>
                /// Keyed by ChatData.Key. Because keys come from an increasing counter, ascending
                /// key order is also the order in which messages were added.
                /// </summary>
                private SortedDictionary<uint, ChatData> dataDictionary = new SortedDictionary<uint, ChatData>();

                /// <summary>
                /// Returns the live dictionary, not a copy. Enumerating it yields messages oldest
                /// first. Adding to it directly bypasses the maxCount trimming that Add applies.
                /// </summary>
                public SortedDictionary<uint, ChatData> DataDictionary
                {
                    get
                    {
                        return dataDictionary;
                    }
                }

                /// <summary>
                /// Takes ownership of the passed object: it is stored as-is and its Key is
                /// overwritten. Example with maxCount 3 and keys 0, 1, 2 stored: the new message
                /// gets key 3, the count becomes 4, and key 0 is removed. With maxCount 0 or less,
                /// the message just added is the only entry and is removed at once.
                /// </summary>
                public void Add(ChatData chatData, int maxCount)
                {
                    // Post-increment: the message gets the current counter value and the counter
                    // moves on. After uint.MaxValue the counter wraps to 0. SortedDictionary.Add
                    // throws if that key is still present.
                    chatData.Key = key++;
                    dataDictionary.Add(chatData.Key, chatData);
                    // Only one entry is removed per call. If the dictionary was already over
                    // maxCount, for example after the limit was lowered, its size stays the same
                    // instead of shrinking to the limit.
                    if (dataDictionary.Count <= maxCount) return;
                    // A SortedDictionary enumerates in ascending key order, so the first element
                    // is the oldest message. The enumerator is not advanced after the Remove, so
                    // changing the collection does not break the enumeration.
                    SortedDictionary<uint, ChatData>.Enumerator data = dataDictionary.GetEnumerator();
                    if (data.MoveNext()) dataDictionary.Remove(data.Current.Key);
                }

                /// <summary>
                /// A key that is not present is ignored, so removing the same key twice is
                /// harmless.
                /// </summary>
                public void Remove(uint key)
                {
                    if (dataDictionary.ContainsKey(key)) dataDictionary.Remove(key);
                }
            }
        }
    }
}
