/*
 * Describes one magic debris object. It keeps the owner and source agent handles received from the
 * network and turns them into agents when first needed. DeserializeEnter reads the two handles and
 * Serialize writes them to XML. The OwnerAgent and FromAgent getters look up the agents and keep
 * them once found.
 */
#region 사용하는 네임스페이스

using System;
using System.Xml;
using Swift.Infra.IO;
using Logic.NFeature.NAgent;
using Logic.NSystem;


#endregion

namespace Logic.NFeature.NProperty
{
  public class MagicDebris
  {
    #region 멤버 변수
    
    private IAgent ownerAgent;
    private IAgent fromAgent;
    #endregion

    #region 네트워크로 받았던 데이터들
    
    public UInt32 OwnerAgentHandle { get; set; }
    public UInt32 FromAgentHandle { get; set; }
    #endregion

    #region 프로퍼티
    /// <summary>
    /// The agent is cached only once the search finds it; while the search returns null, each
    /// access searches again.
    /// </summary>
    public IAgent OwnerAgent
    {
      get {
        if (this.ownerAgent == null)
          this.ownerAgent = this.AgentSearch(this.OwnerAgentHandle);

        return this.ownerAgent;
      }
    }

    public IAgent FromAgent
    {
      get
      {
        if (this.fromAgent == null)
          this.fromAgent = this.AgentSearch(this.FromAgentHandle);

        return this.fromAgent;
      }
    }

    public Single FromPositionX { get; set; }
    public Single FromPositionY { get; set; }
    public Single FromPositionZ { get; set; }

    public Single FromHeight { get; set; }
    #endregion

    #region 메서드

    /// <summary>
    /// The owner handle comes before the source handle in the stream.
    /// </summary>
    public void DeserializeEnter(AReader reader)
    {
      Boolean waitSuccess = true;
      Boolean isSuccess = false;

      UInt32 ownerHandle;
      isSuccess = reader.Read(out ownerHandle);
      Logic.NSystem.Static.Trace.Assert(waitSuccess == isSuccess, String.Empty);

      UInt32 fromHandle;
      isSuccess = reader.Read(out fromHandle);
      Logic.NSystem.Static.Trace.Assert(waitSuccess == isSuccess, String.Empty);

      this.OwnerAgentHandle = ownerHandle;
      this.FromAgentHandle = fromHandle;
    }
    
    public void Serialize(XmlWriter xmlWriter)
    {
      using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this))
      {
        formatter.Write("OwnerAgentHandle", this.OwnerAgentHandle);
        formatter.Write("FromAgentHandle", this.FromAgentHandle);
      }
    }
    
    /// <summary>
    /// 핸들로 에이전트 검색
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    private IAgent AgentSearch(uint handle)
    {
      // A handle of 0 means no agent.
      if (handle == 0)
        return null;

      // The local user is checked first because it is matched by handle here and not through the
      // agent container.
      if (handle == Static.Entity.User.Handle)
        return Static.Entity.User;

      // The container is scanned entry by entry and the first key equal to the handle wins.
      foreach (var pair in NAgent.Static.Container)
      {
        if (handle != pair.Key)
          continue;

        return pair.Value;
      }

      return null;
    }
    #endregion
  }
}
