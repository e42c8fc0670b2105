/*
 * Holds battle figures for a battler that has no local stat sources of its own. Nothing is
 * recomputed here: Deserialize reads nothing, OnChanged does nothing and IsEnable is always true.
 * Max health and mana come only from DeserializeEnter, and only when the constructor flag allows
 * it. Serialize writes Level, the max values and the five stat fields as XML.
 */
using System.Xml;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic
{
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NBattler
            {
                public class Agent : IBattler
                {
                    private Option option = new Option();
                    /// <summary>
                    /// Returns the stored object directly; unlike User, reading it never triggers a
                    /// recompute.
                    /// </summary>
                    public new Option Option { get { return option; } }
                    private BattlerResult result = new BattlerResult();
                    public new BattlerResult Result { get { return result; } }

                    /// <summary>
                    /// A plain stored value, unlike User.Level, which is tied to the player's level
                    /// data; Serialize writes it as it stands.
                    /// </summary>
                    public int Level { get; set; }
                    public bool IsEnable { get { return true; } }

                    /// <summary>
                    /// Set once by the constructor. When false, DeserializeEnter returns before any
                    /// Read, so it consumes nothing from the reader.
                    /// </summary>
                    private bool IsSyncDeserializeEnter { get; set; }

                    #region ----------------< Callback >----------------
                    public void OnChanged()
                    {
                    }
                    #endregion

                    public Agent(bool syncDeserializeEnter)
                        : base()
                    {
                        this.IsSyncDeserializeEnter = syncDeserializeEnter;
                    }

                    #region ----------------< Serialization >----------------
                    public void Deserialize(AReader reader)
                    {
                    }

                    public void DeserializeEnter(AReader reader)
                    {
                        bool IS_NEED_DRAIN = true;
                        if (!IsSyncDeserializeEnter)
                            return;

                        bool is_need_drain;
                        is_need_drain = reader.Read(out long maxHealth64);
                        is_need_drain = reader.Read(out int maxMana);
                        // is_need_drain keeps only the result of the last Read, so this assert
                        // checks the mana read; the health read's result is overwritten first.
                        Trace.Assert(IS_NEED_DRAIN == is_need_drain);

                        Result.MaxHealth64 = maxHealth64;
                        Result.MaxMana = maxMana;
                    }

                    /// <summary>
                    /// Writes Level, max health, max mana and the five stat fields; the speed and
                    /// jump fields of the result are not written here.
                    /// </summary>
                    public void Serialize(XmlWriter xmlWriter)
                    {
                        using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
                        {
                            xmlFormatter.Write("Level", Level);
                            xmlFormatter.Write("MaxHealth", result.MaxHealth64);
                            xmlFormatter.Write("MaxMana", result.MaxMana);
                            xmlFormatter.Write("StatAttack", result.StatAttack);
                            xmlFormatter.Write("StatDefense", result.StatDefense);
                            xmlFormatter.Write("StatHealth", result.StatHealth);
                            xmlFormatter.Write("StatMana", result.StatMana);
                            xmlFormatter.Write("StatCritical", result.StatCritical);
                        }
                    }
                    #endregion
                }
            } // namespace NBattler
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
