/*
 * Exposes the guild agit enter popup control, with an Agent kept beside it.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildAgitEnterPopup : AObjectControl
	{
		public NGameObject.NControl.GuildAgitEnterPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildAgitEnterPopup;
			}
		}

		public Agent Agent;
	}
}
