/*
 * Keeps tutorial State objects in a List in the order they are added, and lets callers enumerate
 * them through both the generic and non-generic interfaces.
 */
using System.Collections;
using System.Collections.Generic;

namespace NGameProcess
{
namespace NField
{
namespace NFunction
{
namespace NTutorial
{
public class Container : IEnumerable, IEnumerable<State>
{
    List<State> list = new List<State>();

    #region IEnumerable members
    IEnumerator IEnumerable.GetEnumerator()
    {
        return list.GetEnumerator();
    }
    #endregion IEnumerable members
    #region IEnumerable<State> members
    public IEnumerator<State> GetEnumerator()
    {
        return list.GetEnumerator();
    }
    #endregion IEnumerable<State> members

    /// <summary>
    /// Neither null nor a repeated state is rejected, so a state added twice is enumerated twice.
    /// </summary>
    public void Add(State state)
    {
        list.Add(state);
    }
    public void Clear()
    {
        list.Clear();
    }
}
}
}
}
}
