/*
 * Menu button that opens the daily duty window. It notifies the system tutorial of the DutyDaily
 * subject only when Duty.OpenDaily reports success.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using Logic.NPerform.NGame.NDuty;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class DutyDaily : IHandler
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
			bool isSuccessOpen = NGameProcess.NField.NFunction.Duty.OpenDaily();

			// On a false result, the tutorial is not notified.
			if (isSuccessOpen == false)
			{
				return;
			}

			NGameProcess.NField.NFunction.SystemTutorial.ContactSubject(ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight.ESubject.DutyDaily);
	   }
    }
}
