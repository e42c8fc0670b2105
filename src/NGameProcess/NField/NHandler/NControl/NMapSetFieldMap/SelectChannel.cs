/*
 * On release, sends a QA_RefreshChannelList request to refresh the channel list. The other three
 * input callbacks are empty.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class SelectChannel : IHandler
	{
		public SelectChannel()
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
            QA_RefreshChannelList.Send();
		}
	}
}
