/*
 * Opens the guild attendance window from the guild menu. OnUp loads the window through the UI
 * loader, with LoadComplete as the callback. LoadComplete enables the window, wires the reward,
 * attendance and close buttons, and refreshes the reward list. It then either sends
 * QA_ReadAttendanceGuilder or, when attendance is already read, refreshes the attendance list.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
    public class Attendance : NBase.NObject.IHandler
    {
        public Attendance()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Once Field holds the window, further presses return here instead of loading a second
            // copy.
            if (field.GuildAttendance != null)
                return;

            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            // A user with no guild gets no window.
            if (guild == null)
                return;

            field.GuildAttendance = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildAttendance>.Load(LoadComplete);
        }

        public void LoadComplete(NGameObject.NObject.NField.NControl.GuildAttendance objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // This assertion expects Load's return value to be stored in Field before the callback
            // runs.
            Swift.Infra.Trace.Assert(objectControl == field.GuildAttendance);
            field.GuildAttendance.Control.Enable(true);

            field.GuildAttendance.Control.GetRewardButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildAttendance.GetReward();
            field.GuildAttendance.Control.AttendanceButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildAttendance.CheckAttendance();
            field.GuildAttendance.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildAttendance.Close();

            NGameObject.NControl.GuildAttendance guildAttendance = NGameObject.NObject.Static.Instance.Field.GuildAttendance.Control as NGameObject.NControl.GuildAttendance;
            NGameProcess.NField.NFunction.Guild.RefreshAttendanceRewardList();

            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (guild.IsReadAttendance == false)
            {
                Logic.NPerform.NGame.NGuild.QA_ReadAttendanceGuilder.Send();
                // While attendance is unread, only the request is sent, and the attendance list is
                // not refreshed here.
                return;
            }

            NGameProcess.NField.NFunction.Guild.RefreshAttendanceList();
        }
    }
}
