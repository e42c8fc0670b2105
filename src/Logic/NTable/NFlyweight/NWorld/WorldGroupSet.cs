/*
 * Loads WorldGroupSet sheet rows, each listing world groups and a star-force flag, and after
 * validation builds a reverse map from each listed world group code to the set that contains it.
 * The Static facade owns both the row container and that map, and the private Extend hooks fill
 * the map once rows have been validated.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.Basis;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;

namespace  Logic.NTable.NFlyweight.NWorld
{
  public class WorldGroupSet
  {
    /// <summary>
    /// One entry in a set's list, referring to a WorldGroup row by its code.
    /// </summary>
    public class WorldGroupElement : AElement
    {
      public CodeRef<WorldGroup.Flyweight>    Flyweight;

      public  WorldGroupElement()
      {
        Flyweight   = new CodeRef<WorldGroup.Flyweight> ("WorldGroup",   this);
      }
    }

    [Flyweight("WorldGroupSet")]
    public class Flyweight : AFlyweight
    {
      public Code     Code;
      public Index    Index;

      public Elements<WorldGroupElement>    WorldGroupElements;

      public Bool                           IsStarForce;

      public  Flyweight()
      {
        Code                  = new Code      ("Code",           this);
        Index                 = new Index     ("Index",          this);
        WorldGroupElements    = new Elements<WorldGroupElement> ("WorldGroup", this);

        IsStarForce           = new Bool      ("IsStarForce",    this);
        IsStarForce.SetDefault(false);
      }
    }

    private class Extend : IExtend
    {
      public  Extend() 
      {
      }

      public  void  OnAfterLoad (AFlyweight flyweight, Dictionary < String, String > row)
      {
      }
      
      public  void  OnAfterLink ()
      {
      }
      
      /// <summary>
      /// Runs after validation, so all rows are already loaded, and maps each listed world group
      /// code to its owning set. Dictionary.Add throws on an existing key, so a world group code
      /// that appears in two sets, or twice in one set, stops this pass.
      /// </summary>
      public  void  OnAfterValidate ()
      {
        foreach (AFlyweight abs in Static.Instance.Container)
        {
          Flyweight flyweight =  abs as Flyweight;
          foreach (WorldGroupElement element in flyweight.WorldGroupElements) 
            Static.Instance.WorldGroupSetTree.Add(element.Flyweight.Value, flyweight);
        }
      }
    }

    public class Static : Facade < Flyweight > 
    {
      private  static Static  instance = new Static ();
      public   static Static  Instance { get { return instance; } }

      /// <summary>
      /// Keyed by world group code and empty until OnAfterValidate has run.
      /// </summary>
      public Dictionary<String,Flyweight> WorldGroupSetTree { get; private set; }

      public  Static() : base (new Extend ())
      {
        WorldGroupSetTree   = new Dictionary<string,Flyweight>();
      }
    }
  }
}
