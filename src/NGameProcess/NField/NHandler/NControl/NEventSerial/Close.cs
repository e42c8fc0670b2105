/*
 * Closes the serial event screen through EventSerial.Close on release. Press, long press and hover
 * are ignored.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NEventSerial
{
	public class Close : NBase.NObject.IHandler
	{
		public Close() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.EventSerial.Close();

		}
	}
}
