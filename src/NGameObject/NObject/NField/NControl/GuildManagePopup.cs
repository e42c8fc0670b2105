/*
 * Exposes the guild manage popup control, with the selected guild member list item and the guild
 * it belongs to. Both start null.
 */
using NGameObject.NControl;
using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildManagePopup : AObjectControl
	{
		public NGameObject.NControl.GuildManagePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildManagePopup;
			}
		}
		public NGameObject.NControl.NGuildMenu.GuilderListItem item = null;
		public Logic.NFeature.Guild guild = null;
	}
}
