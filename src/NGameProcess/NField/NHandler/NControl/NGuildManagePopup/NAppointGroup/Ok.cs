/*
 * Applies the appointment chosen in the guild manage popup's appoint group when OK is released. It
 * reads the target character number and the chosen type from the group, and rejects a choice
 * matching the member's current grade. Otherwise it requests a grade change, refuses because the
 * sub-leader limit is reached, or opens the leader-change notice popup for a Master choice. Except
 * in the equal-grade case, the manage popup is always unloaded and cleared at the end.
 */
using System.Collections.Generic;
using NBase.NObject;

using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NGuildManagePopup;

using Logic.NFeature;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NGuild;
using Logic.NPerform;
using Logic.NPerform.NGame;
using Logic.NPerform.NGame.NGuild;

using UIBase.NComponent;

using Action = System.Action;

namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NAppointGroup
{
    public class Ok : IHandler
    {
        public Ok()
        {
        }

        #region IHandler members
        public void OnDown()
        {
        }

        public void OnUp()
        {
            NGameObject.NControl.GuildManagePopup ctrl = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control;
            // Target and type both come from the appoint group's state, not from the button.
            ulong appointCharNo = ctrl.AppointGuroup.NewAppointCharNo;
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;

            Logic.NFeature.Guild.Guilder guilder = null;
            // If the number is not in GuilderTree, guilder stays null and the equal-grade check is
            // skipped.
            guild.GuilderTree.TryGetValue(appointCharNo, out guilder);

            if (guilder != null)
            {
                // For a found member, SubMaster counts as equal only for a subleader. Member
                // counts as equal for both normal and subleader grades. On this path the popup
                // stays open.
                if (
                        (ctrl.AppointGuroup.appointType == NGameObject.NControl.NGuildManagePopup.AppointGroup.EAppointType.SubMaster && guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.subleader) ||
                        (ctrl.AppointGuroup.appointType == NGameObject.NControl.NGuildManagePopup.AppointGroup.EAppointType.Member && guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.normal) ||
                        (ctrl.AppointGuroup.appointType == NGameObject.NControl.NGuildManagePopup.AppointGroup.EAppointType.Member && guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.subleader)
                    )
                {
                    NFunction.NUI.SystemMessage.Notify("Guild_EqualGrade");
                    return;
                }
            }


            if (ctrl.AppointGuroup.appointType == NGameObject.NControl.NGuildManagePopup.AppointGroup.EAppointType.SubMaster)
            {
                // Counts current sub-leaders and skips null entries. For example, with a table
                // limit of 2 and two subleaders already present, count reaches 2 and the request
                // is refused.
                int count = 0;
                foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.Guild.Guilder> _pair in guild.GuilderTree)
                {
                    Logic.NFeature.Guild.Guilder _value = _pair.Value;
                    if (_value == null)
                    {
                        continue;
                    }
                    if (_value.grade == Logic.NFeature.Guild.Guilder.EGrade.subleader)
                    {
                        count += 1;
                    }
                }
                // The limit comes from the guild Condition table's SubLeaderCount.
                if (count >= Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.SubLeaderCount.Value)
                {
                    NFunction.NUI.SystemMessage.Notify("Guild_ExceedSubLeader");
                }
                else
                {
                    // Grades are sent as their integer enum values.
                    QA_ChangeGrade.Send(appointCharNo, (int)Logic.NFeature.Guild.Guilder.EGrade.subleader);
                }
            }
            else if (ctrl.AppointGuroup.appointType == NGameObject.NControl.NGuildManagePopup.AppointGroup.EAppointType.Member)
            {
                // Member is sent without any count check.
                QA_ChangeGrade.Send(appointCharNo, (int)Logic.NFeature.Guild.Guilder.EGrade.normal);
            }
            else if (ctrl.AppointGuroup.appointType == NGameObject.NControl.NGuildManagePopup.AppointGroup.EAppointType.Master)
            {
                // 공지용 팝업을 연다.
                NFunction.ChangeLeaderNoticePopup.OpenChangeLeaderNoticePopup(appointCharNo);
            }

            // Runs after every branch that gets this far, including the sub-leader refusal and the
            // Master notice, so the manage popup closes in each of those cases.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildManagePopup>.Unload(field.GuildManagePopup);
            field.GuildManagePopup = null;
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }
        #endregion
    }

}
