/*
 * Tapping the base slot resets the whole jewel-combine UI through RevertJewelCombineUI.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelCombine {
public class BaseSlotButton : NBase.NObject.IHandler
{
	public void OnDown()	   {}

	public void OnLongDown() {}

    public void OnHover()	 {}

    public void OnUp()	 
    {
        NGameProcess.NField.NFunction.JewelCombine.RevertJewelCombineUI ();
	}
	
}
}
