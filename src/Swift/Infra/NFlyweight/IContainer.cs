/*
 * Collection of AFlyweight items that can be created, inserted and looked up by integer index or
 * string code, and enumerated. It can also be paired with another container, have a parent and
 * carry an export flag. Two Insert overloads return a bool.
 */
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public interface IContainer : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<AFlyweight>
    {
        AFlyweight Create();
        void Insert(AFlyweight flyweight, bool check = true);
        bool Insert(int index, AFlyweight flyweight);
        bool Insert(string code, AFlyweight flyweight);
        AFlyweight Search(string code);
        AFlyweight Search(int index);
        bool LinkedPair { get; set; }
        IContainer Pair { get; set; }
        IContainer Parent { get; }
        bool Export { get; set; }
    }
}
