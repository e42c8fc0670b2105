/*
 * Stores the target item and the stamp item number that the potential stamp confirm popup needs,
 * and exposes its control through a typed cast.
 */
using UnityEngine;
using Swift;
using Logic.NConfig;
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialStampConfirmPopup : AObjectControl
		{
			public Item LogicItem;
			
			/// <summary>
			/// 스탬프 아이템 핸들
			/// </summary>
			public ulong stampItemNo;
			
			public NGameObject.NControl.PotentialStampConfirmPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PotentialStampConfirmPopup;
                }
            }
		}
	}
}
