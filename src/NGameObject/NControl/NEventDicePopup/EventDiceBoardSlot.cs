/*
 * Holds the item icon and name label of one dice-board slot.
 */
using UnityEngine;
using Logic.NFeature;
using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEventDicePopup
{
	public class EventDiceBoardSlot : MonoBehaviour
	{
		public UBNC.CUIItemIcon ItemIcon;
		public UBNC.CUIText ItemName;
	}
}
