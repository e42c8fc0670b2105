/*
 * Numbers equipment part slots as ints; explicit values match implicit counting, so values run 0
 * to 27 without gaps.
 */
namespace ClientLogic
{
	public enum EPartsType : int
	{
		Cap,
		Face,
		Hair,
		Clothes,
		LongCoat,
		Gloves,
		Pants,
		Shoes,
		Weapon,
		SubWeapon,		
		EyeAcc = 10,
		EarAcc,
		Cape,
		Effect,		
		Forehead,		
		Weapon_Cash = 15,		
		Cap_Cash = 16,
		Clothes_Cash,
		Pants_Cash,
		LongCoat_Cash,
		Gloves_Cash,
		Shoes_Cash,		
		Cape_Cash,
		EarAcc_Cash,
		Forehead_Cash,
		EyeAcc_Cash,
		Ring_Cash,
		/// <summary>
		/// Ring is 27, one past Ring_Cash at 26.
		/// </summary>
		Ring,
	};
}
