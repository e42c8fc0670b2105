/*
 * Fills the guild tab of the field's user list from the local user's guild member tree. Members
 * that already carry view data get a row with job icon, name, job name, level and online state.
 * Members without view data trigger a request for their offline view and are left out of this
 * pass. The count label shows only a number, without a cap.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NConfig;
using Logic.NFeature;
using Logic.NPerform;
using Logic.NPerform.NGame.NUser;
using Logic.NTable.NFlyweight.NCharacter;
using NGameProcess.NField.NFunction.NUI;
using ETab = NGameObject.NControl.NUserList.UserListSet.ETab;
using Static = Logic.Static;

namespace NGameProcess.NField.NFunction.NUserList.NTab
{
    public class Guild : ITab
    {
        /// <summary>
        /// Appends rows to the current group without clearing it, using whatever cap the user list
        /// set already has. It returns early when the user is in no guild.
        /// </summary>
        public override void ChangeTab()
        {
            NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            var user = Logic.Static.Entity.User;
            var guild = user.Property.Guilder.Guild;
            if (null == guild) return;
            // The label first shows the full member count and is then overwritten with the running
            // row count, so members lacking view data drop out of the final number. For example,
            // 10 members with 2 lacking view data end at 8 on an empty list.
            control.UserListSet.TextCounting.SetText(guild.GuilderTree.Values.Count.ToString(), false);
            ETab eTab = ETab.Guild;
            Logic.NFeature.Guild.Guilder myGuilderData = null;
            guild.GuilderTree.TryGetValue(user.Property.Player.CharNo, out myGuilderData);
            foreach (var tuple in guild.GuilderTree.Values)
            {
                var guilderData = tuple;
                // itemCount is taken before the view-data check, and skipped members add no row,
                // so they take no slot toward the cap.
                int itemCount = control.UserListSet.UserListGroup.ListItem.Count + 1;
                if (itemCount > control.UserListSet.MaxUserListCount) break;
                if(null == guilderData.viewData)
                {
                    // No row is created for this member. The request is sent for its character
                    // number and the loop moves on.
                    Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guilderData.charNo);
                    continue;
                }
                var uiListItem = control.UserListSet.UserListGroup.Add(new UIBase.NComponent.NList.ListItem(), false);
                NGameObject.NControl.NUserList.UserListItemSet userListItem = uiListItem as NGameObject.NControl.NUserList.UserListItemSet;
                userListItem.SelectUserData.CharNo = guilderData.charNo;
                userListItem.SelectUserData.CharName = guilderData.viewData.charName;
                var job = guilderData.viewData.job;
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight pair = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                userListItem.SetJopSprite(pair.UserlistThumbnail.Value);
                userListItem.Connection(true, guilderData.viewData.charName);
                userListItem.BtnSelect.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Select();
                userListItem.BtnSelect.SetReturnKey(userListItem);
                userListItem.SelectItem(eTab, false);
                userListItem.BtnOnlineUserInfo.Handler = new NHandler.NControl.NUserList.NUserListItemSet.OnlineUserInfo();
                userListItem.BtnOnlineUserInfo.SetReturnKey(userListItem);
                userListItem.BtnWhisper.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Whisper();
                userListItem.BtnWhisper.SetReturnKey(userListItem);
                var tabParty = userListItem.TabList[(int)eTab] as NGameObject.NControl.NUserList.NUserListItemSet.TabParty;
                // Online members get active info and whisper buttons, and offline members get the
                // disabled placeholders instead.
                if (guilderData.online)
                {
                    userListItem.SetJopSprite(pair.UserlistThumbnail.Value);
                    userListItem.Connection(true, guilderData.viewData.charName);
                    userListItem.BtnOnlineUserInfo.gameObject.SetActive(true);
                    userListItem.OfflineUserInfoObject.SetActive(false);
                    userListItem.BtnWhisper.gameObject.SetActive(true);
                    userListItem.WhisperDisableObject.SetActive(false);
                }
                else
                {
                    userListItem.SetJopSprite(pair.UserlistThumbnail.Value);
                    userListItem.Connection(false, guilderData.viewData.charName);
                    userListItem.BtnOnlineUserInfo.gameObject.SetActive(false);
                    userListItem.OfflineUserInfoObject.SetActive(true);
                    userListItem.BtnWhisper.gameObject.SetActive(false);
                    userListItem.WhisperDisableObject.SetActive(true);
                }
                // The player's own row always has info and whisper turned off, even when online,
                // because this check runs after the online branch.
                if(guilderData.charNo == user.Property.Player.CharNo)
                {
                    userListItem.BtnOnlineUserInfo.gameObject.SetActive(false);
                    userListItem.OfflineUserInfoObject.SetActive(true);
                    userListItem.BtnWhisper.gameObject.SetActive(false);
                    userListItem.WhisperDisableObject.SetActive(true);
                }
                var jobData = guilderData.viewData.job;
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobInfo = jobData.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                string jobName = Language.Static.Instance.GetMessage(jobInfo.JobName.Value);
                var tabUser = userListItem.TabList[(int)eTab] as NGameObject.NControl.NUserList.NUserListItemSet.TabGuild;
                bool ban = false;
                // ban is true only for members of normal grade. It is passed to the guild sub-view
                // along with the localized job name and the level index as text.
                if (Logic.NFeature.Guild.Guilder.EGrade.normal == guilderData.grade) ban = true;
                tabUser.Set(guilderData.online, ban, userListItem.TextName, jobName, guilderData.viewData.level.Level.Index.Value.ToString());
                control.UserListSet.TextCounting.SetText(itemCount.ToString(), false);
            }
        }

        public override void Remove(ulong charNo)
        {


        }
    }
}
