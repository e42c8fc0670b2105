/*
 * Holds the player's guild membership state: the guild object, whether it has finished loading,
 * and the number of a guild being joined, all reset together by Clear.
 */
#region 사용하는 네임스페이스

using System;

#endregion

namespace Logic.NFeature.NProperty
{
  public class Guilder
  {
    #region 멤버 변수

    private Guild guild;

    #endregion

    #region 생성자 & 소멸자

    public Guilder()
    {

    }

    #endregion

    #region 메서드

    public void Clear()
    {
      guild = null;
      LoadComplete = false;
      JoiningGuildNo = 0;
    }

    #endregion

    #region 프로퍼티

    public Guild Guild
    {
      get { return guild; }
      set { guild = value; }
    }

    public Boolean LoadComplete { get; set; }

    public UInt64 JoiningGuildNo { get; set; }

    #endregion
  }
}
