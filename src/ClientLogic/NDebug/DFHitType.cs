using Logic.NFeature.NResult;

namespace ClientLogic.NDebug
{
	/// <summary>
	/// The hit kinds that the damage font simulator shows, as the hit result's byte codes.
	/// </summary>
	public enum DFHitType : byte
	{
		Attack = AttackDamage.Normal,
		CriticalAttack = AttackDamage.Critical,
	}
}
