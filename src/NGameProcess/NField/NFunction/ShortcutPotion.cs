namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The pet's automatic potions: the quick slot each one is registered in.
	/// </summary>
	public static class ShortcutPotion
	{
		public enum Index : byte
		{
			HP = (byte)Logic.NTable.NFlyweight.NQuickSlot.QuickSlot.EOrder.Order0,
			MP = (byte)Logic.NTable.NFlyweight.NQuickSlot.QuickSlot.EOrder.Order1,
		}
	}
}
