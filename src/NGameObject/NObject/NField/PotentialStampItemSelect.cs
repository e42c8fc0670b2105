/*
 * Stores the stamp item number while a target is being selected for a potential stamp, and exposes
 * the selection control.
 */
using UnityEngine;
using Swift;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialStampItemSelect : AObjectControl
		{
			/// <summary>
			/// 스탬프 아이템 핸들
			/// </summary>
			public ulong stampItemNo;
			
			public NGameObject.NControl.PotentialStampItemSelect Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PotentialStampItemSelect;
                }
            }
		}
	}
}
