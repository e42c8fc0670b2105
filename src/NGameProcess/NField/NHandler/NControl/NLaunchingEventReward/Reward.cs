/*
 * Sends the launching event reward request on tap. Other events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NLaunchingEventReward {
public class Reward : NBase.NObject.IHandler
{
	public void OnDown()	   {}

	public void OnLongDown() {}

    public void OnHover()	 {}

    public void OnUp()	 
    {
		NGameProcess.NField.NFunction.LaunchingEventReward.SendReward();
	}
	
}
}
