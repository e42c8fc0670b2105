/*
 * Exposes the loaded object's control as a GuildMenu control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildMenu : AObjectControl
	{
		public NGameObject.NControl.GuildMenu Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildMenu;
			}
		}
	}
}
