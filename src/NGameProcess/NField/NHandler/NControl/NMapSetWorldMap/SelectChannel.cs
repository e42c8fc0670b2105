/*
 * On release, asks for a refreshed channel list by sending QA_RefreshChannelList. The other input
 * events do nothing.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMapSetWorldMap
{
    public class SelectChannel : IHandler
    {
        public SelectChannel() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            Logic.NPerform.NGame.NUser.QA_RefreshChannelList.Send();
        }
    }
}
