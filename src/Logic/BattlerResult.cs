/*
 * Plain holder of a battler's derived numbers, with no logic of its own. Max health is stored as a
 * 64-bit value and every other figure as an int. The battler classes fill the stat and max fields,
 * and User.Deserialize fills the four movement fields.
 */
namespace Logic
{
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NBattler
            {
                public class BattlerResult
                {
                    public long MaxHealth64 { get; set; }
                    public int MaxMana { get; set; }

                    public int Speed { get; set; }
                    public int JumpHeight { get; set; }
                    public int RiseSpeed { get; set; }
                    public int FallSpeed { get; set; }

                    public int StatAttack { get; set; }
                    public int StatDefense { get; set; }
                    public int StatHealth { get; set; }
                    public int StatMana { get; set; }
                    public int StatCritical { get; set; }

                    /// <summary>
                    /// Refreshed from the suit's star force count on each User recompute.
                    /// </summary>
                    public int StarforceCount { get; set; }
                }
            } // namespace NBattler
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
