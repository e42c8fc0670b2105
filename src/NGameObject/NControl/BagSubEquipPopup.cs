/*
 * Switches a sub-equipment popup between a pendant slot container and a ring slot container.
 * SetBackButton pushes nothing, so no back button is registered.
 */
using UnityEngine;

namespace NGameObject.NControl
{
	/// <summary>
	/// <var>BagSubEquipPopup</var> 
	/// </summary>
	public class BagSubEquipPopup : IControl
	{
		public enum EType
		{
			Pendant,
			Ring,
		}



		public NGameObject.NControl.NBagSubEquipPopup.SlotContainer PendantContainer;
		public NGameObject.NControl.NBagSubEquipPopup.SlotContainer RingContainer;

		public UIBase.NComponent.CUIButton PendantCloseButton;
		public UIBase.NComponent.CUIButton RingCloseButton;

		public void SetType(EType type)
		{
			// Both containers are hidden first, so exactly one is active afterward, or none for a
			// value outside EType.
			PendantContainer.gameObject.SetActive(false);
			RingContainer.gameObject.SetActive(false);

			if (EType.Pendant == type)
			{
				PendantContainer.gameObject.SetActive(true);
			}
			else if (EType.Ring == type)
			{
				RingContainer.gameObject.SetActive(true);
			}
		}


		/// <summary>
		/// Sets the back button.
		/// </summary>
		public override void SetBackButton()
		{
		}
	}
}
