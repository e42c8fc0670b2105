/*
 * Under key Friend_SelectFriendTab, shows the Friend tab of the tutorial's user list filled with
 * one sample friend built from args, without keeping that friend. It swaps the sample into
 * Entity.User.Friend.Tree and switches the tab while the sample is in place. It then puts the real
 * friends back and clears field.UserList. Args hold five colon-separated fields per friend: a
 * message key for the name, then job, level, channel and world indexes.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend
{
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Logic.NFeature.NProperty;
    using Logic.NTable.NFlyweight.NCharacter;
    using Logic.NTable.NFlyweight.NWorld;
    using static Logic.Static;
    using NGameObject.NControl.NUserList;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using System;
    using System.Collections.Generic;

    public class SelectFriendTab : IStrategy
    {
        public string Type
        {
            get
            {
                return "Friend_SelectFriendTab";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Context context = field.SystemTutorial.ActiveSubject.Context as Context;
            if (((null != context) && (null != context.UserList)))
            {
				// Builds one sample friend from five fields, so at least five are needed and extra
				// fields are ignored. For example, args "KEY:3:10:2:1" gives name message KEY, job
				// index 3, level index 10, channel 2 and world index 1.
				int dataCount = 1;
				int argsCount = 5;
                string[] strArray = args.Split(new char[] { ':' });
                if (argsCount * dataCount <= strArray.Length)
                {
                    List<TempData> sampleFriends = new List<TempData>();
                    for (int i = 0; i < dataCount; i++)
                    {
                        TempData item = new TempData();
						// Sample friends get character numbers from 1 upward, so their keys in the
						// tree are distinct.
						item.charNo = (ulong)(i + 1);
						item.charName = Language.Static.Instance.GetMessage(strArray[i * argsCount]);
                        ushort index = 0;
                        // A field that fails to parse leaves index at 0, and that index is looked
                        // up like any other.
                        ushort.TryParse(strArray[(i * argsCount) + 1], out index);
                        item.jobFlyweight = Job.Static.Instance.Container.SearchIndex(index);
                        index = 0;
                        ushort.TryParse(strArray[(i * argsCount) + 2], out index);
                        item.levelFlyweight = Level.Static.Instance.Container.SearchIndex(index);
                        index = 0;
                        // Channel is parsed straight into the item and is not checked; a bad value
                        // gives channel 0.
                        ushort.TryParse(strArray[(i * argsCount) + 3], out item.channelIndex);
                        index = 0;
                        ushort.TryParse(strArray[(i * argsCount) + 4], out index);
                        item.worldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(index);
                        // A sample is kept only if its job, level and world all resolve. The world
                        // is checked but not copied into FriendData.
                        if (((null != item.jobFlyweight) && (null != item.levelFlyweight)) && (null != item.worldFlyweight))
                        {
							sampleFriends.Add(item);
                        }
                    }
                    if (sampleFriends.Count != 0)
                    {
                        // Real friends are copied out before the tree is cleared, so they can be
                        // restored after the tab change.
                        List<Friend.Info> realFriends = new List<Friend.Info>();
                        foreach (KeyValuePair<ulong, Friend.Info> pair in Entity.User.Friend.Tree)
                        {
                            realFriends.Add(pair.Value);
                        }
                        Entity.User.Friend.Tree.Clear();
                        foreach (TempData data2 in sampleFriends)
                        {
                            Friend.Info info2 = new Friend.Info();
                            info2.NewFriend = false;
                            info2.FriendData = new Friend.FriendData();
                            info2.FriendData.CharNo = data2.charNo;
                            info2.FriendData.Online = true;
                            info2.FriendData.ChannelIndex = data2.channelIndex;
                            info2.FriendData.Name = data2.charName;
                            // JobIndex and Level come from the flyweights' Index values, not from
                            // the raw parsed numbers.
                            info2.FriendData.JobIndex = data2.jobFlyweight.Index.Value;
                            info2.FriendData.Level = data2.levelFlyweight.Index.Value;
                            Entity.User.Friend.Tree.Add(info2.FriendData.CharNo, info2);
                        }
                        // ChangeTab runs while the tree holds only the sample entries; the real
                        // friends are put back right after it.
                        field.UserList = context.UserList;
						NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(NGameObject.NControl.NUserList.UserListSet.ETab.Friend);
                        Entity.User.Friend.Tree.Clear();
                        // Each real friend is re-added under its FriendData.CharNo.
                        foreach (Friend.Info realFriend in realFriends)
                        {
                            Entity.User.Friend.Tree.Add(realFriend.FriendData.CharNo, realFriend);
                        }
                        field.UserList = null;
                    }
                }
            }
        }

        /// <summary>
        /// Parsed values for one sample friend before they become a Friend.Info.
        /// </summary>
        public class TempData
        {
            // Fields
            public ulong charNo;
            public ushort channelIndex;
            public string charName;
            public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight;
            public Job.Flyweight jobFlyweight;
            public Level.Flyweight levelFlyweight;
        }
    }
}
