/*
 * On release, steps the hot time alarm back by calling HotTime.Prev. The other input events are
 * empty.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class HotTimeAlarmLeft : IHandler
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
			HotTime.Prev();
		}
	}
}
