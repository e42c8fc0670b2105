/*
 * Pairs a category code with a sub-order key, both strings, for auction sorting.
 */
namespace NGameProcess.NField.NHandler.NControl.NAuction.NSort
{
	public class Data
	{
		public string categoryCode;
		public string subOrderKey;
	}
}
