/*
 * Refreshes the party list on release. RoadMap.PartyListClose runs first, then
 * Party.Request_PartyListGroup asks for the group list again.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class PartyRefresh : IHandler
	{
		public PartyRefresh()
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
            NGameProcess.NField.NFunction.RoadMap.PartyListClose();
            NGameProcess.NField.NFunction.Party.Request_PartyListGroup();
        }
    }
}
