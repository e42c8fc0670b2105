/*
 * Declares a VehicleDeck class with only an empty constructor and no state.
 */
namespace Logic.NFeature.NProperty
{
	public class VehicleDeck
	{
		public VehicleDeck()
		{
		}
	}
}
