/*
 * Runs the anti-macro popup through the field slot and the control's five letter flags.
 * LoadComplete gives every button in a letter's row a Decode handler carrying that letter. It then
 * starts with confirm disabled, clears and shuffles the rows, and resets FailCount. Decode sets
 * the flag of the letter found and lights its row, and IsConfirm reports whether all five flags
 * are set.
 */
namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The anti-macro popup: the player finds the letters M, A, P, L, E, each shown on one button
	/// of its row at a random place; with all five found the confirm button releases the lock.
	/// </summary>
	public static class MacroPreventPopup
	{
		public static void Open(int cautionCount)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Nothing opens without a field or while a popup already occupies the slot.
			if (null == field || null != field.MacroPreventPopup)
				return;

			field.MacroPreventPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MacroPreventPopup>.Load(LoadComplete);
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.MacroPreventPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The loaded object must be the one stored in the slot by Open.
			Swift.Infra.Trace.Assert(objectControl == field.MacroPreventPopup);

			NGameObject.NControl.MacroPreventPopup control = objectControl.Control;
			control.InitializeButtons(control.ArrayBtnM, new NHandler.NControl.NMacroPreventPopup.Decode("M"));
			control.InitializeButtons(control.ArrayBtnA, new NHandler.NControl.NMacroPreventPopup.Decode("A"));
			control.InitializeButtons(control.ArrayBtnP, new NHandler.NControl.NMacroPreventPopup.Decode("P"));
			control.InitializeButtons(control.ArrayBtnL, new NHandler.NControl.NMacroPreventPopup.Decode("L"));
			control.InitializeButtons(control.ArrayBtnE, new NHandler.NControl.NMacroPreventPopup.Decode("E"));
			control.BtnFault.Handler = new NHandler.NControl.NMacroPreventPopup.Fault();
			control.BtnConfirm.Handler = new NHandler.NControl.NMacroPreventPopup.Confirm();
			// Confirm starts disabled, since no letter has been found yet.
			control.BtnConfirm.SetState(false, false);
			control.Clear();
			control.Shuffle();
			// The fail count starts from zero on each load.
			objectControl.FailCount = 0;
			control.Enable(true);
		}

		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.MacroPreventPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MacroPreventPopup>.Unload(field.MacroPreventPopup);
			field.MacroPreventPopup = null;
		}

		/// <summary>
		/// A letter is found: its row lights up.
		/// </summary>
		public static void Decode(string code)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.MacroPreventPopup)
				return;

			NGameObject.NControl.MacroPreventPopup control = field.MacroPreventPopup.Control;
			// Codes other than the five letters match no case and change nothing. A letter found
			// twice just sets its flag again.
			switch (code)
			{
			case "M": control.isActiveM = true; control.SetButtons(control.ArrayBtnM, true); break;
			case "A": control.isActiveA = true; control.SetButtons(control.ArrayBtnA, true); break;
			case "P": control.isActiveP = true; control.SetButtons(control.ArrayBtnP, true); break;
			case "L": control.isActiveL = true; control.SetButtons(control.ArrayBtnL, true); break;
			case "E": control.isActiveE = true; control.SetButtons(control.ArrayBtnE, true); break;
			}
		}

		public static bool IsConfirm()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.MacroPreventPopup)
				return false;

			NGameObject.NControl.MacroPreventPopup control = field.MacroPreventPopup.Control;
			// Confirmation needs all five letters. Without a popup, the answer is false.
			return control.isActiveM && control.isActiveA && control.isActiveP && control.isActiveL && control.isActiveE;
		}
	}
}
