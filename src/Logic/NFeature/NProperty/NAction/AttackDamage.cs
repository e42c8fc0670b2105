/*
 * Records one hit to be applied at Tick, carrying attacker, defender, status code, health, mana,
 * damage, marker and offset values. Create gets an instance from create<AttackDamage>() and sets
 * every field, and the private setters leave Create as the only way to set them. IsFutureTick lets
 * a waiting queue hold the hit until its tick arrives. Destroy clears every field before handing
 * the instance to destroy<AttackDamage>(), so a reused object starts blank.
 */
namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Queued hit of one agent on another, due at Tick. Status holds an NResult.AttackDamage code
    /// (Normal, Block, Dodge, Critical).
    /// </summary>
    public class AttackDamage : IWait
    {
        public uint AttackerHandle { get; private set; }
        public uint DefenderHandle { get; private set; }
        public ulong Tick { get; private set; }
        public byte Status { get; private set; }
        public long Health64 { get; private set; }
        public int Mana { get; private set; }
        public int Damage { get; private set; }
        public uint MarkerHandle { get; private set; }
        public int Effect { get; private set; }
        public byte HitOffset { get; private set; }
        public int SplitOffset { get; private set; }
        public bool FromSkill { get; private set; }

        public override bool IsFutureTick(ulong currentTick)
        {
            // Strictly greater: with Tick 100, a current tick of 99 gives true, and 100 gives
            // false, so the hit is due on its own tick.
            return Tick > currentTick;
        }

        public static AttackDamage Create(uint attackerHandle, uint defenderHandle, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, byte hitOffset, int splitOffset, bool fromSkill)
        {
            AttackDamage data = create<AttackDamage>();
            data.AttackerHandle = attackerHandle;
            data.DefenderHandle = defenderHandle;
            data.Tick = tick;
            data.Status = status;
            data.Health64 = health64;
            data.Mana = mana;
            data.Damage = damage;
            data.MarkerHandle = markerHandle;
            data.Effect = effect;
            data.HitOffset = hitOffset;
            data.SplitOffset = splitOffset;
            data.FromSkill = fromSkill;
            return data;
        }

        public override void Destroy()
        {
            // Every field goes back to zero or false before destroy is called, so no stale hit
            // values remain on the instance.
            AttackerHandle = 0;
            DefenderHandle = 0;
            Tick = 0;
            Status = 0;
            Health64 = 0;
            Mana = 0;
            Damage = 0;
            MarkerHandle = 0;
            Effect = 0;
            HitOffset = 0;
            SplitOffset = 0;
            FromSkill = false;
            destroy<AttackDamage>();
        }
    }
}
