/*
 * Exposes the loaded object's control as a GuildEditPopup control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
    public class GuildEditPopup : AObjectControl
	{
		public NGameObject.NControl.GuildEditPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildEditPopup;
			}
		}
	}
}
