/*
 * Receives potential values in a single SetPotential call, as a Dictionary with short keys and int
 * values.
 */
using System.Collections.Generic;

namespace NGameObject
{
    namespace NControl
    {
        namespace NTransactionSet
        {
            namespace NPotentialValuation
            {
                public interface IPotential
                {
                    void SetPotential(Dictionary<short, int> tree);
                }
            }

        }
    }
}
