/*
 * Names four attack outcomes as byte codes 0 to 3; instances carry no state.
 */
namespace Logic.NFeature.NResult
{
	public class AttackDamage
	{
		public const byte Normal = 0;
		public const byte Block = 1;
		public const byte Dodge = 2;
		public const byte Critical = 3;

		public AttackDamage()
		{
		}
	}
}
