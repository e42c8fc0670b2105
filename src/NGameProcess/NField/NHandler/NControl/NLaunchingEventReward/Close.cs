/*
 * Closes the launching event reward window on tap and does nothing else.
 */
namespace NGameProcess.NField.NHandler.NControl.NLaunchingEventReward {
public class Close : NBase.NObject.IHandler
{
	public void OnDown()	   {}

	public void OnLongDown() {}

    public void OnHover()	 {}

    public void OnUp()	 
    {
		NGameProcess.NField.NFunction.LaunchingEventReward.Close();
	}
	
}
}
