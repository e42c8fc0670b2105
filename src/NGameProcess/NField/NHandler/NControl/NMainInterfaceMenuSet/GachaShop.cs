/*
 * Menu button handler whose release opens the gacha shop; the other events are ignored.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class GachaShop : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NFunction.Gacha.OpenGachaShop();
		}
	}
}
