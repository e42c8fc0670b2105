/*
 * Handles a tab press in the appoint group. The pressed tab's key, read from UIBase's shared
 * Temp.Key, is cast to an appointment type. It becomes the group's selection unless it repeats the
 * current choice, matches the target member's current grade, or the member is the leader.
 */
using NBase.NObject;

using NGameObject.NControl;
using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NControl.NGuildManagePopup;

namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NAppointGroup
{
    public class SelectAppointType : IHandler
    {
        public SelectAppointType()
        {
        }

        #region IHandler members
        public void OnDown()
        {

        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            AppointGroup group = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control.AppointGuroup;
            // The key is converted through int, so the tab keys must equal EAppointType's integer
            // values.
            AppointGroup.EAppointType select = (AppointGroup.EAppointType)(int)UIBase.NComponent.Static.Instance.Temp.Key;

            // 이전에 선택된 번호랑 같다.
            // 전혀 처리할 필요가 없다.
            if (group.appointType == select)
            {
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            
            // A normal member cannot be set to Member, nor a subleader to SubMaster; the tab keeps
            // its previous selection.
            if (field.GuildManagePopup.item.Guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.normal && select == AppointGroup.EAppointType.Member)
            {
                return;
            }

            if (field.GuildManagePopup.item.Guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.subleader && select == AppointGroup.EAppointType.SubMaster)
            {
                return;
            }

            // 길드장인 경우는 선택할 수 없다.
            if (field.GuildManagePopup.item.Guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.leader)
            {
                return;
            }

            // The visible tab is changed first, then the stored appointType that NAppointGroup.Ok
            // reads.
            group.SelectAppointType.Change((int)select);
            group.appointType = select;
		}
		#endregion
	}

}
