/*
 * Under key Friend_StartFake, inserts two sample users built from args into the open user list as
 * Info items. It records that list in a new tutorial Context. Later Friend steps read the list
 * from that Context, since this step leaves field.UserList null. Args hold three colon-separated
 * fields per user: a message key for the name, then job and level indexes.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend
{
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Logic.NFeature.NAgent;
    using User = Logic.NFeature.NAgent.User;
    using Logic.NTable.NFlyweight.NCharacter;
    using NGameObject.NControl.NUserList;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using System;
    using System.Collections.Generic;

    public class StartFake : IStrategy
    {
        public string Type
        {
            get
            {
                return "Friend_StartFake";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Runs only while a user list with a control is open in field.UserList.
            if ((null != field.UserList) && (null != field.UserList.Control))
            {
                // Two users of three fields each need at least six fields. For example,
                // "A:1:5:B:2:7" gives users named by messages A and B, jobs 1 and 2, and levels 5
                // and 7.
                int fieldsPerUser = 3;
                int userCount = 2;
                string[] strArray = args.Split(new char[] { ':' });
                if ((fieldsPerUser * userCount) <= strArray.Length)
                {
                    List<TempData> sampleUsers = new List<TempData>();
                    for (int i = 0; i < userCount; i++)
                    {
                        TempData item = new TempData();
						// Handles and character numbers run 1 and 2, one per sample user.
						item.handle = (uint)(i + 1);
						item.charNo = (ulong)(i + 1);
						item.charName = Language.Static.Instance.GetMessage(strArray[i * fieldsPerUser]);
                        ushort index = 0;
                        ushort.TryParse(strArray[(i * fieldsPerUser) + 1], out index);
                        item.jobFlyweight = Job.Static.Instance.Container.SearchIndex(index);
                        index = 0;
                        ushort.TryParse(strArray[(i * fieldsPerUser) + 2], out index);
                        item.levelFlyweight = Level.Static.Instance.Container.SearchIndex(index);
                        // A user whose job or level does not resolve is dropped, so one or zero
                        // users may remain.
                        if ((null != item.jobFlyweight) && (null != item.levelFlyweight))
                        {
							sampleUsers.Add(item);
                        }
                    }
                    if (sampleUsers.Count != 0)
                    {
                        // The Context is created and given the list before field.UserList is
                        // cleared. With no users left, no Context is made and field.UserList stays
                        // set.
                        Context context = new Context();
                        field.SystemTutorial.ActiveSubject.Context = context;
                        context.UserList = field.UserList;
                        foreach (TempData data in sampleUsers)
                        {
                            User user = new User(data.handle);
                            user.Property.Player.SetTutorial(data.charNo, data.charName, data.jobFlyweight);
                            user.Property.Battler.Level = data.levelFlyweight.Index.Value;
                            // Each sample becomes a logic User with tutorial player data and its
                            // level, then an Info item in the list.
                            NGameProcess.NField.NFunction.NUserList.UserList.InsertInfoItem(user);
                        }
                        field.UserList = null;
                    }
                }
            }
        }

        /// <summary>
        /// Parsed values for one sample user.
        /// </summary>
        public class TempData
        {
            // Fields
            public uint handle;
            public ulong charNo;
            public string charName;
            public Job.Flyweight jobFlyweight;
            public Level.Flyweight levelFlyweight;
        }
    }
}
