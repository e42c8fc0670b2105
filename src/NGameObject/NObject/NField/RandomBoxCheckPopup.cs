/*
 * Stores the random box item number, which starts at 0, and exposes the random box check popup
 * control.
 */
using Swift;
using NGameObject.NControl;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RandomBoxCheckPopup : AObjectControl
		{
            public ulong itemNo = 0;
            public NGameObject.NControl.RandomBoxCheckPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.RandomBoxCheckPopup;
                }
            }
		}
	}
}
