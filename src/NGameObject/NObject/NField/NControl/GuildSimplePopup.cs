/*
 * Exposes the guild simple popup control, with a buff flyweight, an Agent, a banquet error message
 * and a sub-message flag that starts false.
 */
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NGuild;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildSimplePopup : AObjectControl
	{
		public NGameObject.NControl.GuildSimplePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildSimplePopup;
			}
		}
		public Buff.Flyweight flyweight = null;
		public Agent Agent;
		public string banquetErrorMessage;
        public bool subMessage = false;
    }
}
