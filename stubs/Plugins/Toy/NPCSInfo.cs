// Stands in for the Toy SDK (NPA): NPCSInfo, the named values handed to the customer support screen.
using System.Collections.Generic;

namespace NPA
{
    public class NPCSInfo : Dictionary<string, string>
    {
    }
}
