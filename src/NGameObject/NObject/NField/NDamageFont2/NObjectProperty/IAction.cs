/*
 * Damage-font action in which Update and Destroy each receive the Damage object they act on,
 * unlike the parameterless NDamageFont form.
 */
using UnityEngine;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NDamageFont2
            {
                namespace NObjectProperty
                {
                    public interface IAction
                    {
                        void Destroy(Damage damage);
                        void Update(Damage damage);
                    }
                }
            }
        }
    }
}
