/*
 * Reports a direction key state to the server as a byte key code followed by a bool. Execute
 * returns without writing anything when the channel is null.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NUser
{
    public class CN_KeyDown : ICommand
    {
        // Enum
        public enum EType
        {
            Left,
            Right,
            Up,
            Down,
            __MAX__
        }
        // Constructor
        private byte key;
        private bool value;
        public CN_KeyDown(byte key, bool value) {
            this.key = key;
            this.value = value;
        }

        // Description
        public string Description {
            get { return string.Format("User.CN_KeyDown {0}/{1}", key, value); }
        }

        // Execute
        public void Execute() {
            // This guard makes a key event before a channel exists a no-op instead of a null
            // dereference on Post.
            if (Static.Entity.Channel == null) return;
            Writer w = new Writer(Logic.NProtocol.NCode.Game.User.CN_KeyDown);
            w.Write(key);
            w.Write(value);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(EType key, bool value) {
            // The enum is cast to byte by ordinal: Left 0, Right 1, Up 2, Down 3. For example,
            // Send(EType.Up, true) writes 2, then true.
            CN_KeyDown c = new CN_KeyDown((byte)key, value);
            c.Execute();
        }
    }
}
