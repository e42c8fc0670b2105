/*
 * Posts a request to use an eye item in net-pyramid, carrying the mode index and the eye item
 * index as two ints in that order. The command touches no local user state. Send only builds it
 * and runs Execute.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon.NNetPyramid
{
    public class QA_UseEyeItem : ICommand
    {
        // Constructor
        private int modeIndex;
        private int eyeItemIndex;
        public QA_UseEyeItem(int modeIndex, int eyeItemIndex) {
            this.modeIndex = modeIndex;
            this.eyeItemIndex = eyeItemIndex;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.NetPyramid.QA_UseEyeItem {0} / {1}", modeIndex, eyeItemIndex); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_UseEyeItem);
            // The mode is written first, then the item index.
            w.Write(modeIndex);
            w.Write(eyeItemIndex);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(int modeIndex, int eyeItemIndex) {
            QA_UseEyeItem q = new QA_UseEyeItem(modeIndex, eyeItemIndex);
            q.Execute();
        }
    }
}
