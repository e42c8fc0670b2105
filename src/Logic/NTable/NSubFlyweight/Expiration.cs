/*
 * Lets several sheet rows share one code, each valid until its own Date, and picks the row that is
 * current at a given time. Container keeps, per code, a singly linked list of Flyweight nodes
 * sorted by Date, with the earliest node in codeTree and, optionally, a cursor per Index in
 * indexTree. Reference and BinaryReference each hold their own cursor into one list, and their
 * lookups and Container's index search walk forward to the first node whose Date is after now, or
 * to the last node, and return its Parent row. Cursors never move back, so a later call with an
 * earlier time does not return an earlier row.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using DateTime = System.DateTime;


namespace Logic.NTable.NSubFlyweight
{
  public class Expiration
  {
    public class Flyweight : SubFlyweight
    {
      public Text               Code;
      public Integer            Index;
      public Swift.Infra.NFlyweight.DateTime           Date;

      public Flyweight          next;

      public Container container;

      public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
      {
        Code            = new Text             ( "Code",          this );
        Index           = new Integer          ( "Index",         this );
        Date            = new Swift.Infra.NFlyweight.DateTime         ( "Date",          this );
        Index.SetDefault ( 0 );
        // The default Date lies far in the future, so a row without a Date stays current once it
        // is reached.
        Date.SetDefault ( new DateTime ( 2100, 1, 1, 0, 0, 0 ) );
      }
    }

    public class Container
    {
      public string Type { get; private set; }
      
      Dictionary < string, Flyweight > codeTree = new Dictionary < string, Flyweight > ();
      public Dictionary < string, Flyweight > CodeTree { get { return codeTree; } }

      Dictionary < int, Flyweight > indexTree = new Dictionary < int, Flyweight > ();

      public Container( string type )
      {
        Type = type;
      }

      /// <summary>
      /// Keeps each code's list sorted by Date. A new node goes after the last node whose Date is
      /// not later than its own, so equal dates keep insertion order; with d1 &lt; d3, inserting d2
      /// gives d1, d2, d3. If the new node is earlier than the head, it becomes the head in
      /// codeTree and, when index is set, in indexTree, where it must carry the head's Index.
      /// </summary>
      public void Insert ( Flyweight expiration, bool index )
      {
        expiration.container = this;

        Flyweight head;
        bool found = codeTree.TryGetValue ( expiration.Code.Value, out head );
        if ( ! found )
        {
          if ( index )
            indexTree.Add ( expiration.Index.Value, expiration );
          codeTree.Add ( expiration.Code.Value, expiration );
          return;
        }

        Flyweight prev = null;
        for ( Flyweight run = head; run != null; run = run.next )
        {
          if ( run.Date.Value > expiration.Date.Value )
            break;
          prev = run;
        }
        if ( prev != null )
        {
          expiration.next = prev.next;
          prev.next = expiration;
        }
        else
        {
          expiration.next = head;
          codeTree.Remove ( expiration.Code.Value );
          codeTree.Add ( expiration.Code.Value, expiration );

          if ( index )
          {
            Swift.Infra.Trace.Assert ( expiration.Index.Value == head.Index.Value );
            indexTree.Remove( expiration.Index.Value );
            indexTree.Add( expiration.Index.Value, expiration );
          }
        }
      }

      public Flyweight Search ( string code )
      {
        Flyweight head;
        bool found = codeTree.TryGetValue ( code, out head );
        if ( ! found )
          return null;

        return head;
      }

      public AFlyweight Search ( int index )
      {
        return Search ( index, Swift.Infra.Clock.Static.ServerTime.LocalTime () );
      }

      /// <summary>
      /// Walks from the cached node for this index until a node's Date is after now, or until the
      /// list ends, then stores the node reached back in indexTree so the next search starts there.
      /// Example: with nodes dated d1 and d2 and d1 &lt;= now &lt; d2, it returns d2's Parent.
      /// </summary>
      public AFlyweight Search ( int index, DateTime now )
      {
        Flyweight head;
        bool found = indexTree.TryGetValue ( index, out head );
        if ( ! found )
          return null;

        Flyweight begin = head;
        for ( ; head.next != null; head = head.next )
          if ( head.Date.Value > now )
            break;

        if ( begin != head )
        {
          indexTree.Remove( index );
          indexTree.Add( index, head );
        }

        return head.Parent;
      }
    }

    public class Reference : SubFlyweight
    {
      public Text             Code;

      Flyweight expiration;
      bool nullable;

      public Reference ( string name, AFlyweight flyweight )  : base ( name, flyweight )
      {
        Code                = new Text ( "Code",   this );
      }

      public void SetNullable()
      {
        nullable = true;
      }

      /// <summary>
      /// Resolves Code to the list head once linking has run. A missing code is reported through
      /// LinkFail unless SetNullable was called, and the reference then stays null.
      /// </summary>
      public void OnAfterLink ( Container container )
      {
        expiration = container.Search ( Code.Value );
        if ( expiration == null && ! nullable )
        {
          string none         = "WrongContainer" + BuildFullName (string.Empty);
          Swift.Infra.NSheet.Static.Error.LinkFail ( none, container.Type, Code.Value );
          return;
        }
      }

      public AFlyweight GetAbstract()
      {
        return GetAbstract ( Swift.Infra.Clock.Static.ServerTime.LocalTime () );
      }

      /// <summary>
      /// Advances the stored cursor the same way as Container's index search, and returns null when
      /// the code was never found.
      /// </summary>
      public AFlyweight GetAbstract( DateTime now )
      {
        if ( expiration == null )
          return null;

        while ( expiration.next != null )
        {
          if ( expiration.Date.Value > now )
            break;

          expiration = expiration.next;
        }

        return expiration.Parent;
      }
    }

    /// <summary>
    /// Performs the same lookup as Reference, but is resolved at construction and reports no error
    /// for a missing code.
    /// </summary>
    public class BinaryReference
    {
      Flyweight expiration;

      public BinaryReference ( Container container, string code )
      {
       expiration          = container.Search ( code );
      }
      
      public AFlyweight GetAbstract ()
      {
        return GetAbstract ( Swift.Infra.Clock.Static.ServerTime.LocalTime () );
      }
      
      public AFlyweight GetAbstract ( DateTime now )
      {
        if ( expiration == null )
          return null;

        while ( expiration.next != null )
        {
          if ( expiration.Date.Value > now )
            break;
          
          expiration = expiration.next;
        }
        
        return expiration.Parent;
      }
    }

  }
}
