/*
 * Exposes the ranking notice popup control. The static Close unloads the popup held in the current
 * field's RankingNoticePopup slot and clears that slot.
 */
using UnityEngine;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RankingNoticePopup : AObjectControl
		{
			public NGameObject.NControl.RankingNoticePopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.RankingNoticePopup;
                }
            }
            
			public static void Close()
			{
				Field field = Static.Instance.Field;
				
				// Closing twice is harmless, because the second call finds the slot null and
				// returns.
				if (null == field.RankingNoticePopup)
					return;
				
				Loader<RankingNoticePopup>.Unload(field.RankingNoticePopup);
				field.RankingNoticePopup = null;
			}
		}
	}
}
