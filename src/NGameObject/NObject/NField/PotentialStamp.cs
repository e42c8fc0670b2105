/*
 * Stores the target item and the stamp item number for the potential stamp screen, and exposes its
 * control through a typed cast.
 */
using UnityEngine;
using Swift;
using Logic.NConfig;
using Logic.NFeature;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialStamp : AObjectControl
		{
            public NGameObject.NControl.PotentialStamp Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PotentialStamp;
                }
            }
			
			public Item LogicItem;
			
			/// <summary>
			/// 스탬프 아이템 핸들
			/// </summary>
			public ulong stampItemNo;
			
		}
	}
}
