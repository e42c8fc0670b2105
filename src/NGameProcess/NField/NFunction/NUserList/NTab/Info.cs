/*
 * Builds the info tab of the field's user list from the field user tree once that tree has loaded.
 * ChangeTab and ListUpdate share the same loop, capped at 50 rows, which looks up each user's job,
 * localizes its name and hands the row details to insertListItem. ChangeTab also asks for
 * join-possible users after the rows are built, while ListUpdate only rebuilds the rows.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NConfig;
using Logic.NFeature;
using Logic.NFeature.NAgent;
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NCharacter;
using ETab = NGameObject.NControl.NUserList.UserListSet.ETab;
using Static = Logic.Static;

namespace NGameProcess.NField.NFunction.NUserList.NTab
{
    public class Info : ITab
    {
        /// <summary>
        /// Creates and wires one row: the job icon from the job table, online visuals, and select,
        /// info and whisper handlers that take the row as their key, then job name and level on the
        /// info sub-view. count is the 1-based row number, written into the label over the cap.
        /// </summary>
        void insertListItem(ETab tabType, ulong charNo, uint handle, string charName, int jopIndex, string jobName, int level, int count)
        {
            NGameObject.NControl.UserList userListField = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            var uiListItem = userListField.UserListSet.UserListGroup.Add(new UIBase.NComponent.NList.ListItem(), false);
            NGameObject.NControl.NUserList.UserListItemSet userListItem = uiListItem as NGameObject.NControl.NUserList.UserListItemSet;
            userListItem.SelectUserData.CharNo = charNo;
            userListItem.SelectUserData.Handle = handle;
            userListItem.SelectUserData.CharName = charName;
            // The job is searched again by index, and callers pass the index read back from the
            // flyweight they already found.
            var jobData = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(jopIndex);
            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobInfo = jobData.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            userListItem.SetJopSprite(jobInfo.UserlistThumbnail.Value);
            userListItem.Connection(true, charName);
            userListItem.BtnSelect.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Select();
            userListItem.BtnSelect.SetReturnKey(userListItem);
            userListItem.SelectItem(tabType, false);
            userListItem.BtnOnlineUserInfo.Handler = new NHandler.NControl.NUserList.NUserListItemSet.OnlineUserInfo();
            userListItem.BtnOnlineUserInfo.SetReturnKey(userListItem);
            userListItem.BtnOnlineUserInfo.gameObject.SetActive(true);
            userListItem.OfflineUserInfoObject.SetActive(false);
            userListItem.BtnWhisper.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Whisper();
            userListItem.BtnWhisper.SetReturnKey(userListItem);
            userListItem.BtnWhisper.gameObject.SetActive(true);
            userListItem.WhisperDisableObject.SetActive(false);
            // TabList is indexed by the tab enum value, so tabType picks the matching sub-view.
            var tabData = userListItem.TabList[(int)tabType] as NGameObject.NControl.NUserList.NUserListItemSet.TabInfo;
            tabData.TextJobName.SetText(jobName, false);
            tabData.TextLevel.SetText(level.ToString(), false);
            userListField.UserListSet.TextCounting.SetText(count.ToString() + "/" + userListField.UserListSet.MaxUserListCount.ToString(), false);
        }
        public override void ChangeTab()
        {

            NGameObject.NObject.Field communityField = NGameObject.NObject.Static.Instance.Field;
            FieldUser fieldUser = Logic.Static.Entity.FieldUser;
            ETab eTab = ETab.Info;
            NGameObject.NControl.UserList userListField = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            // The cap is fixed at 50 here rather than read from config, and the label resets to
            // 0/50 before the tree is read.
            userListField.UserListSet.MaxUserListCount = 50;
            userListField.UserListSet.TextCounting.SetText(0 + "/" + userListField.UserListSet.MaxUserListCount.ToString(), false);
            // Rows are added only once the field user data reports a successful load. Otherwise
            // the tab shows just 0/50.
            if (fieldUser.LoadSuccess)
            {
                foreach (var user in fieldUser.Usertree)
                {
                    // itemCount counts rows already in the group plus the new one, so a 51st row
                    // stops the loop.
                    int itemCount = userListField.UserListSet.UserListGroup.ListItem.Count + 1;
                    if (itemCount > userListField.UserListSet.MaxUserListCount) break;
                    var job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(user.jopIndex);
                    ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobInfo = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                    string jobName = Language.Static.Instance.GetMessage(jobInfo.JobName.Value);
                    // The handle passed is the row count before adding, which is the new row's
                    // zero-based index. With 3 rows present it is 3, and the label becomes 4/50.
                    insertListItem(eTab, user.charNo, (uint)userListField.UserListSet.UserListGroup.ListItem.Count, user.charName, jobInfo.Index.Value, jobName, user.level, itemCount);
                }
            }

            // The request is sent whether or not the tree has loaded.
            UserList.RequestJoinPossibleUser();
        }

        public override void Remove(ulong charNo)
        {

        }

        public void Insert(Logic.NFeature.NAgent.User user)
        {

        }

        /// <summary>
        /// Runs the same row rebuild as ChangeTab, without the join-possible request. It appends to
        /// the existing group, so rows present before the call keep their slots and count toward
        /// the cap.
        /// </summary>
        public void ListUpdate()
        {
            NGameObject.NObject.Field communityField = NGameObject.NObject.Static.Instance.Field;
            FieldUser fieldUser = Logic.Static.Entity.FieldUser;
            ETab eTab = ETab.Info;
            NGameObject.NControl.UserList userListField = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            userListField.UserListSet.MaxUserListCount = 50;
            userListField.UserListSet.TextCounting.SetText(0 + "/" + userListField.UserListSet.MaxUserListCount.ToString(), false);
            if (fieldUser.LoadSuccess)
            {
                foreach (var user in fieldUser.Usertree)
                {
                    int itemCount = userListField.UserListSet.UserListGroup.ListItem.Count + 1;
                    if (itemCount > userListField.UserListSet.MaxUserListCount) break;
                    var job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(user.jopIndex);
                    ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobInfo = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                    string jobName = Language.Static.Instance.GetMessage(jobInfo.JobName.Value);
                    insertListItem(eTab, user.charNo, (uint)userListField.UserListSet.UserListGroup.ListItem.Count, user.charName, jobInfo.Index.Value, jobName, user.level, itemCount);
                }
            }
        }

    }
}
