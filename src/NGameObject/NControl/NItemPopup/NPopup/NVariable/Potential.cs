/*
 * View for an item's potential: an input block, a destroyed icon and a valuation effect. It also
 * has a Data object holding valuation and fade state enums, an index and a count, a list of texts
 * and an accumulated fade time. Initialize hides the whole object and each of those three parts.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {		// Potential
	public class Potential : MonoBehaviour {
		#region 열거형

		#region ValuationState

		public enum ValuationState {
			#region 정의

			NONE,
			BEGIN,
			UPDATE,
			END,

			#endregion
		}

		#endregion



		#region FadeState

		public enum FadeState {
			#region 정의

			NONE,
			OUT,
			IN,

			#endregion
		}

		#endregion

		#endregion



		#region 변수 - General

		public GameObject InputBlock;
		public GameObject DestroyedIcon;
		public CUISpriteAnim EffectValuation;

		#endregion



		#region 변수

		public Data data = new Data();

		#endregion



		#region 변수

		#region General

		public class Data {
			#region 변수

			public ValuationState EValuationState = ValuationState.NONE;
			public FadeState EFadeState = FadeState.NONE;

			public int StartIndex = 0;
			public int Count = 0;// 갯수

			public List<CUIText> TempTexts = new List<CUIText>();

			public float FadeAccumTime = 0.0f;

			#endregion
		}

		#endregion

		#endregion



		#region 로직

		#region 초기화

		public void Initialize() {
			// 잠재능력 비활성
			gameObject.SetActive( false );

			// 입력 차단 비활성
			InputBlock.gameObject.SetActive( false );

			// 파괴된 아이콘 비활성
			DestroyedIcon.gameObject.SetActive( false );

			// 능력치 잠금해제 효과 비활성
			EffectValuation.gameObject.SetActive( false );
		}

		#endregion

		#endregion
	}
}
