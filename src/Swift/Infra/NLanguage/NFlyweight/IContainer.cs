/*
 * Language flyweight collection with create, insert, search by index or code, and enumeration.
 * Unlike the general container, it adds Clear but has no pair, parent or export members.
 */
using System.Collections.Generic;

namespace Swift.Infra.NLanguage.NFlyweight
{
    public interface IContainer : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<AFlyweight>
    {
        AFlyweight Create();
        void Insert(AFlyweight flyweight);
        bool Insert(int index, AFlyweight flyweight);
        bool Insert(string code, AFlyweight flyweight);
        void Clear();
        AFlyweight Search(string code);
        AFlyweight Search(int index);
    }
}
