/*
 * Exposes the loaded object's control as a GuildBanquetPopup control, or null.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildBanquetPopup : AObjectControl
	{
		public NGameObject.NControl.GuildBanquetPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildBanquetPopup;
			}
		}
	}
}
