/*
 * A list item that holds one description text, with no logic.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSetItemVehiclePopup
{
	public class VehicleOptionListItem : UIListItem
	{
		public CUIText TextDescription;
	}
}
