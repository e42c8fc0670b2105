/*
 * Toggles the global ActionRevise flag on each release and writes the resulting state into the
 * option control's label.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class ActionRevise : NBase.NObject.IHandler
	{
		#region IHandler implements
		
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
			var ui = NGameObject.NObject.Static.Instance.Field;
			
			// The flag is flipped before it is tested, so the label always shows the state after
			// this tap.
			NGameObject.NObject.Static.Instance.Global.ActionRevise = !NGameObject.NObject.Static.Instance.Global.ActionRevise;
			
			if(NGameObject.NObject.Static.Instance.Global.ActionRevise)
			{
				ui.Option.Control.ActionReviseText.SetText("ActionRevise On", false);
			}
			else
			{								
				ui.Option.Control.ActionReviseText.SetText("ActionRevise Off", false);
			}
		}

		#endregion
	}
}
