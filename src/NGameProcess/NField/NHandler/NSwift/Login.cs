/*
 * Implements each login event callback with an empty body, so every login, wait, channel, group,
 * join and guest-removal notification is accepted and ignored.
 */
namespace NGameProcess.NField.NHandler.NSwift {
    using NEvent = Logic.NEvent;
    class Login : NEvent.ILogin {
        public Login() {

        }

        public void OnLogin() {

        }

        public void OnWait(uint waitCount) {

        }

        public void OnChannelList(Logic.NFeature.GameServer.Group group) {

        }

        public void OnGroupList() {

        }

        public void OnJoin() {

        }
        public void OnRemoveGuest() {

        }
    }
}
