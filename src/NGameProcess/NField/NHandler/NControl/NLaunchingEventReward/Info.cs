/*
 * Opens the notify popup of the launching event reward window on tap.
 */
namespace NGameProcess.NField.NHandler.NControl.NLaunchingEventReward {
public class Info : NBase.NObject.IHandler
{
	public void OnDown()	   {}

	public void OnLongDown() {}

    public void OnHover()	 {}

    public void OnUp()	 
    {
		NGameProcess.NField.NFunction.LaunchingEventReward.OpenNotifyPopup();
	}
	
}
}
