/*
 * One keypad key for the easy dev command input. On release, each instance deletes, appends its
 * key's value, or flips the minus sign, depending on the key type. Any other key type does
 * nothing.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class EasyDevCommandSelectKey : NBase.NObject.IHandler
	{
		/// <summary>
		/// Key given at construction. Its Type chooses the action, and its Value is used only by
		/// number keys.
		/// </summary>
		private NGameObject.NControl.NOption.DevCommandSet.Key key;

		public EasyDevCommandSelectKey(NGameObject.NControl.NOption.DevCommandSet.Key key)
		{
			this.key = key;
		}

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
			NGameObject.NControl.NOption.DevCommandSet control = ui.Option.Control.EasyDevCommandSet;
			string value = control.InputText.Label.text;

			if (key.Type == NGameObject.NControl.NOption.DevCommandSet.EKeyType.Delete)
			{
				control.Delete();
			}
			else if (key.Type == NGameObject.NControl.NOption.DevCommandSet.EKeyType.Number)
			{
				control.Append(key.Value);
			}
			else if (key.Type == NGameObject.NControl.NOption.DevCommandSet.EKeyType.Minus)
			{
				control.SetMinus(!control.IsMinusValue);
			}
		}
		#endregion
	}
}
