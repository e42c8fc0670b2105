/*
 * Under key Friend_SelectPartyTab, shows the Party tab of the tutorial's user list with a
 * one-member sample party built from args, and selects a member other than the player. The
 * player's real party is swapped out for the sample only around the tab change and selection, then
 * put back. Args hold three colon-separated fields per member: a message key for the name, then
 * job and level indexes.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend
{
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Logic.NFeature;
    using Logic.NTable.NFlyweight.NCharacter;
    using static Logic.Static;
    using NGameObject.NControl.NUserList;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using System;
    using System.Collections.Generic;
    using UIBase.NComponent.NList;

    public class SelectPartyTab : IStrategy
    {
        public string Type
        {
            get
            {
                return "Friend_SelectPartyTab";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Context context = field.SystemTutorial.ActiveSubject.Context as Context;
            if (((null != context) && (null != context.UserList)))
            {
				// Builds one member from three fields. For example, "KEY:3:10" gives name message
				// KEY, job index 3 and level index 10. Args with fewer fields do nothing.
				int dataCount = 1;
				int argsCount = 3;
                string[] strArray = args.Split(new char[] { ':' });
                if (argsCount * dataCount <= strArray.Length)
                {
                    List<TempData> list = new List<TempData>();
                    for (int i = 0; i < dataCount; i++)
                    {
                        TempData item = new TempData();
						// The sample partner gets handle 1, which is its key in party.UserTree.
						item.handle = (uint)(i + 1);
						item.charName = Language.Static.Instance.GetMessage(strArray[i * argsCount]);
                        ushort index = 0;
                        ushort.TryParse(strArray[(i * argsCount) + 1], out index);
                        item.jobFlyweight = Job.Static.Instance.Container.SearchIndex(index);
                        index = 0;
                        ushort.TryParse(strArray[(i * argsCount) + 2], out index);
                        item.levelFlyweight = Level.Static.Instance.Container.SearchIndex(index);
                        // A member is dropped when its job or level index does not resolve. A
                        // field that fails to parse is looked up as index 0.
                        if ((null != item.jobFlyweight) && (null != item.levelFlyweight))
                        {
							list.Add(item);
                        }
                    }
                    if (list.Count != 0)
                    {
                        Party party = new Party();
                        foreach (TempData data2 in list)
                        {
							Party.Partner partner = new Party.Partner();
                            partner.Handle = data2.handle;
                            partner.JopIndex = data2.jobFlyweight.Index.Value;
                            partner.Level = data2.levelFlyweight.Index.Value;
                            partner.Online = true;
                            partner.CharName = data2.charName;
                            party.UserTree.Add(partner.Handle, partner);
                        }
                        // The real party is held in party2 so it can be restored after the
                        // selection.
                        Party party2 = Entity.User.Property.Player.Party;
                        Entity.User.Property.Player.Party = party;
                        field.UserList = context.UserList;
						NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(NGameObject.NControl.NUserList.UserListSet.ETab.Party);
                        NGameObject.NControl.NUserList.UserListItemSet userListItemSet = null;
                        // Picks the first list entry whose handle differs from the player's own,
                        // skipping the player's row.
                        foreach (ListItem item in context.UserList.Control.UserListSet.UserListGroup.ListItem)
                        {
                            NGameObject.NControl.NUserList.UserListItemSet set2 = item.Item as NGameObject.NControl.NUserList.UserListItemSet;
                            if (set2.SelectUserData.Handle != Entity.User.Handle)
                            {
                                userListItemSet = set2;
                                break;
                            }
                        }
                        if (null != userListItemSet)
                        {
							NGameProcess.NField.NFunction.NUserList.UserList.SelectItem(userListItemSet);
                        }
                        // The restore comes after SelectItem, so the selection is made while the
                        // sample party is in place.
                        Entity.User.Property.Player.Party = party2;
                        field.UserList = null;
                    }
                }
            }
        }

        /// <summary>
        /// Parsed values for one sample party member.
        /// </summary>
        public class TempData
        {
            // Fields
            public uint handle;
            public string charName;
            public Job.Flyweight jobFlyweight;
            public Level.Flyweight levelFlyweight;
        }
    }
}
