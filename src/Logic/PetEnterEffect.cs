/*
 * An action entry with no data that never reports a future tick: IsFutureTick returns false for
 * any value. Create and Destroy obtain and release instances through the base class's generic
 * create and destroy helpers.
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
                public class PetEnterEffect : IWait
                {
                    public override bool IsFutureTick(ulong currentTick)
                    {
                        return false;
                    }

                    public static PetEnterEffect Create()
                    {
                        return create<PetEnterEffect>();
                    }

                    public override void Destroy()
                    {
                        destroy<PetEnterEffect>();
                    }
                }
            } // namespace NAction
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
