namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NCubeSelect
{
	/// <summary>
	/// Close button of the cube list: the choice is reset and the list hidden.
	/// </summary>
	public class Close : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.CubeSelecctPopup.Close();
		}
	}

	/// <summary>
	/// First cube slot.
	/// </summary>
	public class SelectSlot1 : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			Common.SelectSlot(0);
		}
	}

	/// <summary>
	/// Second cube slot.
	/// </summary>
	public class SelectSlot2 : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			Common.SelectSlot(1);
		}
	}

	/// <summary>
	/// Third cube slot.
	/// </summary>
	public class SelectSlot3 : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			Common.SelectSlot(2);
		}
	}
}
