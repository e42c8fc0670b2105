/*
 * A list item that holds a button and a text label, with no logic.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NServerJoin2
{
    public class NationListItem : UIListItem
	{
		public CUIButton Button;

		public CUIText NationText;
	}
}
