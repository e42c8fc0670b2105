/*
 * Holds an inspector-assigned array of jewel slots, with no logic.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NSelectUser
{
	public class JewelInfo : MonoBehaviour 
	{
		public JewelSlot[] Slot;
	}
}
