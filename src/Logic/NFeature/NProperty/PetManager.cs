/*
 * Maps an equip number to a pet handle; Insert throws on a repeated equip number, and Remove
 * ignores a missing one.
 */
using System;
using System.Collections.Generic;

namespace Logic.NFeature.NProperty
{
    public class PetManager
    {
        Dictionary<UInt16, UInt32> PetTree = new Dictionary<ushort, uint>();

        public PetManager()
        {
        }

        public void Insert(ushort equipNumber, UInt32 petHandle)
        {
            PetTree.Add(equipNumber, petHandle);
        }

        public void Remove(ushort equipNumber)
        {
            PetTree.Remove(equipNumber);
        }

        public UInt32 Search(ushort equipNumber)
        {
            UInt32 pHandle = 0;

            bool isContains = PetTree.TryGetValue(equipNumber, out pHandle);

            // A missing equip number yields 0, which cannot be told apart from a stored handle of
            // 0.
            if (!isContains)
                return 0;

            return pHandle;
        }
    }
}
