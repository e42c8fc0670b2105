using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSetItemVehiclePopup
{
	//상단에 표시 될 텍스트들
	public class NoteListItem : UIListItem
	{
		// 상단에 표시 될 텍스트들.
		public CUIText TextDescription;
	}
}
