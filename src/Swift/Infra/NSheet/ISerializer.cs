/*
 * Writes and reads sheet data through IO writers and readers, with link and validate steps.
 */
namespace Swift.Infra.NSheet
{
    public interface ISerializer
    {
        void Serialize(IO.AWriter writer);
        void Deserialize(IO.AReader reader);
        void Link();
        void Validate();
    }
}
