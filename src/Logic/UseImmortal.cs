/*
 * An action entry recording a skill use: its tick, the skill's table data, terrain index and
 * offset, a direction flag and the tick at which the immortal effect ends. Create fills a
 * base-created instance through Init. IsFutureTick compares only the start tick. Destroy resets
 * every property, including the skill reference, before calling the base destroy helper.
 */
using UnityEngine;
namespace Logic
{
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NAction
            {
                public class UseImmortal : IWait
                {
                    public ulong Tick { get; private set; }
                    public NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight Skill { get; private set; }

                    public ushort TerrainIndex { get; private set; }
                    public int TerrainOffset { get; private set; }
                    public bool Direction { get; private set; }

                    ///< CallByFlow
                    public ulong ImmortalEndTick { get; private set; }

                    #region CallByFlow
                    public void Init(ulong tick, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill, ushort terrainIndex, int terrainOffset, bool direction, ulong immortalEndTick)
                    {
                        this.Tick = tick;
                        this.Skill = skill;

                        this.TerrainIndex = terrainIndex;
                        this.TerrainOffset = terrainOffset;
                        this.Direction = direction;
                        this.ImmortalEndTick = immortalEndTick;
                    }
                    #endregion

                    /// <summary>
                    /// Only Tick is compared, not ImmortalEndTick: with a Tick of 100 and an
                    /// ImmortalEndTick of 300, a current tick of 150 already returns false.
                    /// </summary>
                    public override bool IsFutureTick(ulong currentTick)
                    {
                        if (Tick > currentTick)
                            return true;

                        return false;
                    }

                    public static UseImmortal Create(ulong tick, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill, ushort terrainIndex, int terrainOffset, bool direction, ulong immortalEndTick)
                    {
                        UseImmortal data = create<UseImmortal>();

                        data.Init(tick, skill, terrainIndex, terrainOffset, direction, immortalEndTick);

                        return data;
                    }

                    public override void Destroy()
                    {
                        Tick = 0;
                        // Cleared so the released instance keeps no reference to the skill table
                        // entry.
                        Skill = null;

                        TerrainIndex = 0;
                        TerrainOffset = 0;
                        Direction = false;

                        ImmortalEndTick = 0;

                        destroy<UseImmortal>();
                    }
                }
            } // namespace NAction
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
