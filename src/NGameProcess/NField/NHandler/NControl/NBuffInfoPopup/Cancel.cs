/*
 * Asks to cancel the buff focused in the buff info popup by sending its handle. This happens only
 * when the popup, its control, the focused buff's logic data and its flyweight all exist, and the
 * flyweight allows cancelling.
 */
namespace NGameProcess.NField.NHandler.NControl.NBuffInfoPopup
{
	//- Class
	public class Cancel : NBase.NObject.IHandler
	{
        //+ Construct
		public Cancel()
		{
            // Null Process
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null
		}
		public void OnLongDown()
		{
			// Null
		}
		public void OnHover()
		{
			// Null
		}
		public void OnUp()
		{
			NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            if (null == control.BuffInfoPopup || null == control.BuffInfoPopup.Control || null == control.BuffInfoPopup.FocusBuff || null == control.BuffInfoPopup.FocusBuff.LogicBuff || null == control.BuffInfoPopup.FocusBuff.LogicBuff.Flyweight)
            {
                return;
            }
            // Buffs whose flyweight has UseCancel false are left alone, with no message.
            if (!control.BuffInfoPopup.FocusBuff.LogicBuff.Flyweight.UseCancel)
            {
                return;
            }
			Logic.NPerform.NGame.NItem.CQ_BuffCancel.Send(control.BuffInfoPopup.FocusBuff.LogicBuff.Handle);
		}
	}
}
