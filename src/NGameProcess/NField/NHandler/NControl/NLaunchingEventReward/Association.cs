/*
 * Opens the association popup on tap. All other input events are ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NLaunchingEventReward {
public class Association : NBase.NObject.IHandler
{
	public void OnDown()	   {}

	public void OnLongDown() {}

    public void OnHover()	 {}

    public void OnUp()	 
    {
		NGameProcess.NField.NFunction.AssociationPopup.Open();
	}
	
}
}
