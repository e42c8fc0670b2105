/*
 * Holds the popup's potion settings and an isItemUseOpen flag next to its control. UsePotion
 * stores two stamina values, both 0 when constructed.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{

	public class AutoPlayPopup : AObjectControl
	{
		public UsePotion usePotion;
		public bool isItemUseOpen;

		public AutoPlayPopup()
		{
		}

		public NGameObject.NControl.AutoPlayPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AutoPlayPopup;
			}
		}

		/// <summary>
		/// 잠수모드 회복물약 설정 팝업에서 확인 누른 결과를 임시로 저장하는 클래스
		/// </summary>
		public class UsePotion
		{
			public int beforeStamina;
			public int afterStamina;

			public UsePotion()
			{
				this.beforeStamina = 0;
				this.afterStamina = 0;
			}

		}
	}


}
