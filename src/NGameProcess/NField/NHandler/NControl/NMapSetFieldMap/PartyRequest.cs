/*
 * Sends a party invite on release to the group leader whose number and name SelectNavigationItem
 * stored on the field map.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class PartyRequest : IHandler
	{
		public PartyRequest()
		{
		}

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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The invite is skipped only when the leader name is empty and the leader number is
            // not above zero. Either value being set on its own lets the invite go out.
            if ((field.FieldMap.GroupLeaderName.Length <= 0) &&
                (field.FieldMap.GroupLeaderCharNo <= 0))
            {
                return;
            }
            
            Logic.NPerform.NGame.NParty.CQ_Invite.Send(field.FieldMap.GroupLeaderCharNo, field.FieldMap.GroupLeaderName);
        }
	}
}
