/*
 * Exposes the guild search popup control and the selected search list item, which starts null.
 */
using NGameObject.NControl;
using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildSearchPopup : AObjectControl
	{
		public NGameObject.NControl.GuildSearchPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildSearchPopup;
			}
		}
		public NGameObject.NControl.NGuildMenu.SearchListItem item = null;
	}
}
