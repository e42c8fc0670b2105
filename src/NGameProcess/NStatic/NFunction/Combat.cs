using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The character's combat power, from its job's combat rule.
    /// </summary>
    public static class Combat
    {
        /// <summary>
        /// The job's combat attack option (plus the attack stat), and the maximum health and mana
        /// each divided by the job's ratio; a ratio of 0 leaves that part out.
        /// </summary>
        public static int GetCombat()
        {
            var user = Logic.Static.Entity.User;
            var job = user.Property.Player.Job;
            var result = user.Property.Battler.Result;

            EInteger attackType = (EInteger)System.Enum.Parse(typeof(EInteger), job.CombatAttack.Value);
            long combat = result.StatAttack + user.Property.Battler.Option.GetInteger(attackType);
            if (0 < job.CombatHPRatio.Value)
            {
                combat += result.MaxHealth64 / job.CombatHPRatio.Value;
            }
            if (0 < job.CombatMPRatio.Value)
            {
                combat += result.MaxMana / job.CombatMPRatio.Value;
            }
            return (int)System.Math.Min(combat, int.MaxValue);
        }
    }
}
