/*
 * The same after-load, after-link and after-validate hooks as the general IExtend, for language
 * flyweights.
 */
using System.Collections.Generic;

namespace Swift.Infra.NLanguage.NFlyweight
{
    public interface IExtend
    {
        void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row);
        void OnAfterLink();
        void OnAfterValidate();
    }
}
