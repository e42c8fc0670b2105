/*
 * Loads a Table, links and validates it, and exposes its serializer and file table.
 */
using Swift.Infra.NFlyweight;

namespace Swift.Infra.NSheet
{
    public interface ILoader
    {
        void Load(Table table);
        void Link();
        void Validate();
        ISerializer Serializer { get; }
        FileTable GetFileTable();
    }
}
