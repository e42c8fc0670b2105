/*
 * Creature animation step: UpdateAction takes a creature, an int tick and a direction flag, and
 * must assign the animation name through its out parameter.
 */
using UnityEngine;

namespace NGameProcess
{
    namespace NCreature
    {
        namespace NUpdater
        {
            namespace NAnimation
            {
                internal interface IAnimation
                {
                    void UpdateAction(NGameObject.NObject.Creature creature, int tick, bool direction, out string name);
                }
            }
        }
    }
}
