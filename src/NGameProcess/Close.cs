/*
 * Button handler whose release closes the lobby popup. The other input callbacks do nothing.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NLobbyPopup
                {
                    public class Close : NBase.NObject.IHandler
                    {
                        public Close()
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
                            // Uses the same close call that the other lobby popup handlers use
                            // before they open another popup.
                            NGameProcess.NLobby.NFunction.LobbyPopup.Close();
                        }
                    }
                }
            }
        }
    }
}
