/*
 * Holds a combined package popup's vertical tab: active and inactive titles, button, new mark, tab
 * order and its CombinedPackage flyweight.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NCombinedPackagePopup
{
	public class CombinedPackagePopupVerticalTabItem : UIListItem
	{
		public CUIText ActiveTabTitle;
		public CUIText InactiveTabTitle;

		public CUIButton Button;

        public GameObject NewMark;

		public int TabOrder { get; set; }
		public ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Flyweight Flyweight { get; set; }
	}
}
