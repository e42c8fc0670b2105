/*
 * Changes the serial event tab inside the combined duty popup. The tab comes from casting Temp's
 * Key to EventSerial.TabType. The control switches tabs first, and RefreshTab runs afterwards, so
 * it sees the new tab.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using UIBase.NComponent;
using NGameObject.NControl.NDuty;

namespace NGameProcess.NField.NHandler.NControl.NEventSerial
{
	internal class EventSerialTab : NBase.NObject.IHandler
	{
		public EventSerialTab() {}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NDuty.EventSerial control = field.CombinedDutyPopup.Control.Event.EventSerial;
			control.OnChangeTab((NGameObject.NControl.NDuty.EventSerial.TabType)UIBase.NComponent.Static.Instance.Temp.Key);
			NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.RefreshTab();
		}
	}
}
