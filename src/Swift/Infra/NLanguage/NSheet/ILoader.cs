/*
 * Same loader shape as Swift.Infra.NSheet.ILoader, but declared for language sheets and built on
 * the shared Table, FileTable and ISerializer types.
 */
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Swift.Infra.NLanguage.NSheet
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
