/*
 * Each instance is bound to one candidate item. On release it hands that item to BindItem as the
 * selection and closes the selection list.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NBindItemSelectPopup
{
	//- Class
	public class SelectItem : NBase.NObject.IHandler
	{
        //+ Construct
        private Logic.NFeature.Item unbindItem;
		public SelectItem(Logic.NFeature.Item unbindItem)
		{
            this.unbindItem = unbindItem;
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null Object
		}
		public void OnLongDown()
		{
			// Null Object
		}
		public void OnHover()
		{
			// Null Object
		}
		public void OnUp()
		{
            NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            // With no bind item popup open there is nothing to receive the choice, so only the
            // list is closed.
            if (control.BindItemPopup == null)
            {
                NGameProcess.NField.NFunction.BindItem.SelectItemClose();
                return;
            }
            NGameProcess.NField.NFunction.BindItem.SelectItem(unbindItem);
            NGameProcess.NField.NFunction.BindItem.SelectItemClose();
		}
	}
}
