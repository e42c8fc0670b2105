/*
 * An action entry with no data whose IsFutureTick returns false for any tick. Create and Destroy
 * obtain and release instances through the base class's generic create and destroy helpers.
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
                public class UnlockControl : IWait
                {
                    public override bool IsFutureTick(ulong currentTick)
                    {
                        return false;
                    }

                    public static UnlockControl Create()
                    {
                        return create<UnlockControl>();
                    }

                    public override void Destroy()
                    {
                        destroy<UnlockControl>();
                    }
                }
            } // namespace NAction
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
