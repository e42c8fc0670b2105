/*
 * An action entry carrying a terrain index and the tick it belongs to. Create obtains an instance
 * through the base class and fills it with Init. IsFutureTick reports whether that tick is still
 * ahead. Destroy zeroes both fields before handing the instance to the base destroy helper.
 */
using System;
using UnityEngine;
namespace Logic
{
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NAction
            {
                public class Terrain : IWait
                {
                    ushort index;
                    public ushort Index { get { return index; } }

                    ulong tick;
                    public ulong Tick { get { return tick; } }

                    #region CallByFlow

                    public void Init(ushort index, ulong tick)
                    {
                        this.index = index;
                        this.tick = tick;
                    }
                    #endregion

                    public override bool IsFutureTick(ulong currentTick)
                    {
                        // The comparison is strict: with a tick of 100, a current tick of 99 gives
                        // true and a current tick of 100 gives false.
                        if (tick > currentTick)
                            return true;

                        return false;
                    }

                    public static Terrain Create(ushort index, ulong tick)
                    {
                        Terrain data = create<NFeature.NProperty.NAction.Terrain>();

                        data.Init(index, tick);

                        return data;
                    }

                    public override void Destroy()
                    {
                        this.index = 0;
                        this.tick = 0;

                        destroy<Terrain>();
                    }
                }
            } // namespace NAction
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
