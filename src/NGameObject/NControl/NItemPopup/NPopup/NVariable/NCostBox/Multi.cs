/*
 * Inspector references for a cost box that shows several costs. It holds frame objects, per-cost
 * entries of an object, an item icon and an amount text, and three layout presets for one, two or
 * three costs. Each preset holds one Setting per shown cost.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NCostBox {		// Multi
	public class Multi : MonoBehaviour {
		#region 변수

		public List<GameObject> CostFrameList;// 비용 혜택 프레임 목록
		public List<CostData> CostDataList;

		public Setting_Count_1 Setting_Count_1_Type;
		public Setting_Count_2 Setting_Count_2_Type;
		public Setting_Count_3 Setting_Count_3_Type;

		#endregion



		[System.Serializable]
		public class CostData {
			#region 변수

			public GameObject CostDataObject;
			public CUIItemIcon CostIcon;
			public CUIText TextCost;

			#endregion
		}



		/// <summary>
		/// Integer X and Y for the cost icon and for the amount text of one cost slot.
		/// </summary>
		[System.Serializable]
		public struct Setting {
			#region 변수

			// 비용 아이콘
			public int IconPosX;

			public int IconPosY;

			// 비용 수량
			public int CostPosX;

			public int CostPosY;

			#endregion
		}



		[System.Serializable]
		public struct Setting_Count_1 {
			#region 변수

			public Setting Count_1;

			#endregion
		}



		[System.Serializable]
		public struct Setting_Count_2 {
			#region 변수

			public Setting Count_1;
			public Setting Count_2;

			#endregion
		}



		[System.Serializable]
		public struct Setting_Count_3 {
			#region 변수

			public Setting Count_1;
			public Setting Count_2;
			public Setting Count_3;

			#endregion
		}
	}
}
