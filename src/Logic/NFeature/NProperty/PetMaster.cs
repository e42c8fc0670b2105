/*
 * Stores the handle of a pet's master and a slot index, read in that order by DeserializeEnter;
 * both stay at their defaults until it runs.
 */
namespace Logic.NFeature.NProperty
{
    public class PetMaster
    {
        uint masterHandle;
        byte slotIndex = 0;

        public PetMaster()
        {
        }

        public uint Handle
        {
            get { return masterHandle; }
        }

        public byte SlotIndex
        {
            get { return slotIndex; }
        }

        public void DeserializeEnter(Swift.Infra.IO.AReader reader)
        {
            bool result = true;
            result = reader.Read(out masterHandle);
            result = reader.Read(out slotIndex);
            Swift.Infra.Trace.Assert(result == true);
        }
    }
}
