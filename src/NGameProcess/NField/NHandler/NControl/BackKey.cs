namespace NGameProcess.NField.NHandler.NControl
{
	using NGameObject.NControl;

	/// <summary>
	/// The field's back key: the topmost open window closes by its back button; with none open the
	/// exit popup opens (its own back button is Cancel).
	/// </summary>
	class BackKey : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			// A live control on the control stack takes the back key away.
			foreach (var c in StackControl.ToArray())
			{
				if (null == c || false == c.gameObject.activeSelf)
				{
					StackControl.Pop();
					continue;
				}
				return;
			}

			// Stale back buttons (closed or hidden windows) are dropped; the first live one is pressed.
			foreach (var c in StackBackButton.ToArray())
			{
				if (null == c || false == c.gameObject.activeInHierarchy)
				{
					StackBackButton.Pop();
					continue;
				}
				c.Handler.OnUp();
				return;
			}

			NFunction.ExitPopup.Open();
		}
	}
}
