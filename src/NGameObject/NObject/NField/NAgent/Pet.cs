using UnityEngine;

using Swift.Infra;

namespace NGameObject.NObject.NField.NAgent
{
	/// <summary>
	/// Pet command bar and entry motion end tick.
	/// </summary>
	public class Pet
	{
		public UIBase.NHud.PetCommand CommandBar { get; set; }

		/// <summary>
		/// 펫 등장 모션 종료 시간
		/// </summary>
		public ulong EnterFxEndTick { get; set; }
		
		public Pet()
		{
			// Zero means no entry motion end is set.
			EnterFxEndTick = 0;
		}
	}
}
