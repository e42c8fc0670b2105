/*
 * Keeps the friend list keyed by character number. Insert first registers a friend with no
 * details. InsertData then attaches a FriendData record, and it needs that entry to exist. A
 * class-level NewFriend flag is raised whenever a friend is inserted as new.
 */
#region 사용하는 네임스페이스

using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;

using Logic.NSystem;

#endregion

namespace Logic.NFeature.NProperty
{
  public class Friend
  {
    #region 서브 클래스

    /// <summary>
    /// Detail record for one friend; the constructor sets zeros, an empty name and
    /// DateTime.MinValue as the logout time.
    /// </summary>
    public class FriendData
    {
      #region 프로퍼티

      public UInt64 CharNo { get; set; }
      public Boolean Online { get; set; }
      public UInt16 InfraIndex { get; set; }
      public UInt16 ChannelIndex { get; set; }
      public String Name { get; set; }
      public UInt16 JobIndex { get; set; }
      public UInt16 Level { get; set; }
      public Int32 WorldIndex { get; set; }
      public DateTime LogoutTime { get; set; }
      public Int32 EliteTicketCount { get; set; }

      #endregion

      #region 생성자 & 소멸자

      public FriendData()
      {
        CharNo = 0;
        Online = false;
        InfraIndex = 0;
        ChannelIndex = 0;
        Name = string.Empty;
        JobIndex = 0;
        Level = 0;
        WorldIndex = 0;
        LogoutTime = DateTime.MinValue;
        EliteTicketCount = 0;
      }

      #endregion
    }

    /// <summary>
    /// Wrapper stored in the tree; FriendData stays null until InsertData fills it, so readers must
    /// check it.
    /// </summary>
    public class Info
    {
      #region 프로퍼티

      public Boolean NewFriend { get; set; }
      public FriendData FriendData { get; set; }

      #endregion

      #region 생성자 & 소멸자

      public Info()
      {
        FriendData = null;
      }

      #endregion
    }

    #endregion
    


    #region 멤버 변수
    
    /// <summary>
    /// One flag for the whole list, separate from each Info's own NewFriend value.
    /// </summary>
    Boolean newFriend = false;

    #endregion

    #region 프로퍼티

    public Boolean NewFriend
    {
      get { return newFriend; }
      set { newFriend = value; }
    }

    private Dictionary<UInt64, Info> tree = new Dictionary<UInt64, Info>();
    public Dictionary<UInt64, Info> Tree
    {
      get { return tree; }
    }

    #endregion

    #region 메서드

    public void Close()
    {
      Tree.Clear();
    }

    /// <summary>
    /// A character number already in the tree is ignored, including its newFriend value.
    /// </summary>
    public void Insert(UInt64 charNo, Boolean newFriend)
    {
      if (tree.ContainsKey(charNo))
        return;

      Info info = new Info();
      info.NewFriend = newFriend;
      info.FriendData = null;
      tree.Add(charNo, info);

      // Insert can only raise the list-wide flag; clearing it is left to the NewFriend setter.
      if (newFriend)
        this.newFriend = newFriend;
    }

    /// <summary>
    /// Fails with an assert when the character was never inserted.
    /// </summary>
    public void InsertData(UInt64 charNo, Boolean online, UInt16 infraIndex, UInt16 channelIndex, String name, UInt16 jobIndex, UInt16 level, Int32 worldIndex, DateTime logoutTime, Int32 eliteTicketCount)
    {
      Info node = null;

      if (!tree.TryGetValue(charNo, out node))
      {
        Logic.NSystem.Static.Trace.Assert(false, "Property.Friend.InsertData -> Fail");
        return;
      }
        

      // An empty name skips the update, so the entry keeps whatever FriendData it had, which is
      // null for a friend just inserted.
      if (string.Empty.Equals(name))
        return;

      // A new record replaces the old one each time instead of updating it in place.
      node.FriendData = new FriendData();
      node.FriendData.CharNo = charNo;
      node.FriendData.Online = online;
      node.FriendData.InfraIndex = infraIndex;
      node.FriendData.ChannelIndex = channelIndex;
      node.FriendData.Name = name;
      node.FriendData.JobIndex = jobIndex;
      node.FriendData.Level = level;
      node.FriendData.WorldIndex = worldIndex;
      node.FriendData.LogoutTime = logoutTime;
      node.FriendData.EliteTicketCount = eliteTicketCount;
    }

    public void Remove(UInt64 charNo)
    {
      if (!tree.ContainsKey(charNo))
        return;

      tree.Remove(charNo);
    }

    /// <summary>
    /// Returns null for an unknown character number.
    /// </summary>
    public Info Search(UInt64 charNo)
    {
      Info ret = null;
      Boolean success = tree.TryGetValue(charNo, out ret);
      if (!success)
        return null;

      return ret;
    }
    #endregion
  }
}
