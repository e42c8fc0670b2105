/*
 * An action entry with no data that never reports a future tick, since IsFutureTick returns false
 * for any value. Create and Destroy go through the base class's generic create and destroy
 * helpers.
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
                public class SkillUnlock : IWait
                {
                    public override bool IsFutureTick(ulong currentTick)
                    {
                        return false;
                    }

                    public static SkillUnlock Create()
                    {
                        return create<SkillUnlock>();
                    }

                    public override void Destroy()
                    {
                        destroy<SkillUnlock>();
                    }
                }
            } // namespace NAction
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
