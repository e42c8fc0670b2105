/*
 * Per-object action for damage-font properties, driven by parameterless Update calls and ended by
 * Destroy; the Damage-taking variant is in NDamageFont2.
 */
using UnityEngine;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NDamageFont
            {
                namespace NObjectProperty
                {
                    public interface IAction
                    {
                        void Destroy();
                        void Update();
                    }
                }
            }
        }
    }
}
