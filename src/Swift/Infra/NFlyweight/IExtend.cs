/*
 * Hooks for after a flyweight row loads, after linking, and after validation.
 */
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public interface IExtend
    {
        void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row);
        void OnAfterLink();
        void OnAfterValidate();
    }
}
