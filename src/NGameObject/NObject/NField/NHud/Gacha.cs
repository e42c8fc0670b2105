/*
 * Declares an empty Gacha class with no members.
 */
namespace NGameObject.NObject.NField.NHud
{
	using NBase;
	
	public class Gacha
	{
		
	}
}
