/*
 * On release, steps the hot time alarm forward by calling HotTime.Next. The other input events are
 * empty.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class HotTimeAlarmRight : IHandler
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
			HotTime.Next();
		}
	}
}
