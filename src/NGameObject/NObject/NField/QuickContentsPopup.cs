/*
 * Exposes the quick contents popup control and keeps an IsPossibleReceiveReward flag, which
 * defaults to false.
 */
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class QuickContentsPopup : AObjectControl
		{
			public NGameObject.NControl.QuickContentsPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.QuickContentsPopup;
                }
            }
			public bool IsPossibleReceiveReward;

		}
	}
}
