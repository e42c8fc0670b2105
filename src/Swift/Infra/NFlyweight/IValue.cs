/*
 * One named value in a flyweight, loaded from a row with a prefix into a container, linked against
 * a paired container, and built into strings.
 */
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public interface IValue
    {
        string Name { get; }
        EResult Load(Dictionary<string, string> row, IContainer container, string prefix);
        void Link(IContainer pairContainer);
        string BuildValue();
        string BuildFullName(string name);
        void ClearTemporaryRes();
        void DebugBreak();
    }
}
