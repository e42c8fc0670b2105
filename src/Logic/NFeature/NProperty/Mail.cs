/*
 * Holds the mailbox on the client: a map from mail number to Data and a separate MailCount, both
 * reset by Clear. Each Data is fixed once built. Its memo is parsed into a message code and
 * arguments by Message.Build. The MailType enum and the AttachType constants give names to mail
 * kinds and attachment kinds.
 */
#region 사용하는 네임스페이스

using System;
using System.Collections.Generic;

#endregion

namespace Logic.NFeature.NProperty
{
  public class Mail
  {
    #region 멤버 변수

    private Dictionary<Int64, Data> dataTree = new Dictionary<Int64, Data>();

    /// <summary>
    /// A plain field separate from the map, so it is not derived from DataTree.Count.
    /// </summary>
    public Int32 MailCount;
    #endregion

    #region 프로퍼티

    public Dictionary<Int64, Data> DataTree
    {
      get { return dataTree; }
    }

    #endregion

    #region 메서드

    public void Clear()
    {
      dataTree.Clear();
      MailCount = 0;
    }

    #endregion

    /// <summary>
    /// Every field is set only in the constructor and exposed through getters, so a mail cannot be
    /// changed after it is built.
    /// </summary>
    public class Data
    {
      public Data(
        Int64 mailNo,
        Int32 sort,
        String memo,
        DateTime createTime,
        DateTime expireTime,
        Int32 attachType,
        Int64 attachKey,
        Int32 attachValue,
        MailType mailType,
        long accountMailCharNo,
        long attachPeriod)
      {
        this.mailNo = mailNo;
        this.sort = sort;
        this.createTime = createTime;
        this.expireTime = expireTime;
        this.attachType = attachType;
        this.attachKey = attachKey;
        this.attachValue = attachValue;
        this.mailType = mailType;
        this.accountMailCharNo = accountMailCharNo;
        this.attachPeriod = attachPeriod;

        // The memo is not stored itself, only parsed into the message code and its arguments.
        messageCode.Build(memo);
      }

      private Int64 mailNo;
      private Int32 sort;
      private Mail.Data.Message messageCode = new Mail.Data.Message();
      private DateTime createTime;
      private DateTime expireTime;
      private Int32 attachType;
      private Int64 attachKey;
      private Int32 attachValue;
      private MailType mailType;
      private Int64 accountMailCharNo;
      private Int64 attachPeriod;

      public Int64 MailNo
      {
        get { return mailNo; }
      }

      public Int32 Sort
      {
        get { return sort; }
      }

      public Message MessageCode
      {
        get { return messageCode; }
      }

      public DateTime CreateTime
      {
        get { return createTime; }
      }

      public DateTime ExpireTime
      {
        get { return expireTime; }
      }

      public Int32 AttachType
      {
        get { return attachType; }
      }

      public Int64 AttachKey
      {
        get { return attachKey; }
      }

      public Int32 AttachValue
      {
        get { return attachValue; }
      }

      public MailType MailType
      {
        get { return mailType; }
      }

      public Int64 AccountMailCharNo
      {
        get { return accountMailCharNo; }
      }

      public Int64 AttachPeriod
      {
        get { return attachPeriod; }
      }

      public class Message
      {
        public void Build(String memo)
        {
          // Turns the two-character sequence backslash-t into a real tab, so memos that arrive
          // with escaped tabs split the same way as memos with real tabs.
          memo = memo.Replace("\\t", "\t");

          // The first part is the description and the rest are arguments: "A\tx\ty" gives desc "A"
          // and arguments x and y, and a memo with no tab gives only a description.
          String[] parts = memo.Split('\t');

          desc = parts[0];

          // Arguments are appended, so calling Build a second time on the same Message would add
          // to the earlier list.
          for (Int32 i = 1; i < parts.Length; ++i)
            arguments.Add(parts[i]);
        }

        private String desc;

        public String Desc
        {
          get { return desc; }
        }

        private List<String> arguments = new List<String>();

        public List<String> Arguments
        {
          get { return arguments; }
        }
      }
    }

    public enum MailType
    {
      Account,
      Character,
    }

    public class AttachType
    {
      // 유료캐쉬
      public const Int32 RealCash = 1;
      // 무료캐쉬
      public const Int32 CashBonus = 2;
      // 골드
      public const Int32 BagMoney = 3;
      public const Int32 Storagemoney = 4;
      // 골드리프
      public const Int32 GoldLeaf = 5;
      // 아이템
      public const Int32 Item = 6;
      // 온라인보상
      public const Int32 OnlineReward = 7;
      // 무릉 이미지
      public const Int32 Mureung = 29;
      // 메시지메일
      public const Int32 MessageMail = 35;

      public const Int32 Unknown = 0;
    }
  }
}
