/*
 * On release, focuses a buff slot in the buff info popup by its index.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NBuffInfoPopup
{
	//- Class
	public class SelectSlot : NBase.NObject.IHandler
	{
        //+ Construct
		public SelectSlot()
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
            // Temp.Key must hold a BuffSlot; its Index is passed to BuffInfoPopup.Focus.
            NGameObject.NControl.NBuffInfoPopup.BuffSlot control = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NBuffInfoPopup.BuffSlot;
			NGameProcess.NField.NFunction.BuffInfoPopup.Focus(control.Index);
		}
	}
}
