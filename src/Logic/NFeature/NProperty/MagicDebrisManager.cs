/*
 * Keeps the magic debris agents currently present, keyed by their handles, with insert, remove and
 * lookup.
 */
#region 사용하는 네임스페이스

using System;
using System.Collections.Generic;

using Logic.NFeature.NAgent;

using Logic.NSystem;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NBattle;

#endregion

namespace Logic.NFeature.NProperty
{
  public class MagicDebrisManager
  {
    #region 멤버 변수

    private Dictionary<UInt32, IAgent> Tree = new Dictionary<UInt32, IAgent>();
    #endregion

    #region 메서드

    public void Insert(IAgent agent)
    {
      // Throws if an agent with the same handle is already stored; Remove of an unknown agent does
      // nothing.
      Tree.Add(agent.Handle, agent);
    }

    public void Remove(IAgent agent)
    {
      Tree.Remove(agent.Handle);
    }

    /// <summary>
    /// Returns null when the handle is not stored.
    /// </summary>
    public IAgent Search(UInt32 handle)
    {
      IAgent ret;
      Tree.TryGetValue(handle, out ret);
      return ret;
    }
    #endregion
  }
}
