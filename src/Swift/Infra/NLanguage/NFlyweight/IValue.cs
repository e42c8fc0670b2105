/*
 * Named language value loaded from a row. Unlike the general IValue, its Link takes no container
 * and it lacks ClearTemporaryRes.
 */
using System.Collections.Generic;

namespace Swift.Infra.NLanguage.NFlyweight
{
    public interface IValue
    {
        string Name { get; }
        EResult Load(Dictionary<string, string> row, IContainer container, string prefix);
        void Link();
        string BuildValue();
        string BuildFullName(string name);
        void DebugBreak();
    }
}
