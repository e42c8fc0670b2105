/*
 * Defines the Class table, whose rows carry only an Index and a Code. It also holds a plain
 * BinaryFlyweight record and a singleton Static facade. Static creates the BinaryContainer that
 * Job's Class property searches by code, and it registers Class.Serializer with the facade.
 */
namespace Logic.NTable.NFlyweight.NCharacter
{
  public class Class
  {
    //<NCustomBegin>================
    //<NCustomEnd>==================

    [Swift.Infra.NFlyweight.Flyweight("Class")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
    {
      public Swift.Infra.NFlyweight.Index Index;
      public Swift.Infra.NFlyweight.Code Code;

      public Flyweight()
          : base()
      {
        this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
        this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
      }
    }

    /// <summary>
    /// Plain data record with public fields: Code is a string and Index a ushort, while the sheet
    /// row uses Code and Index objects.
    /// </summary>
    public class BinaryFlyweight
    {
      public System.Object pair;
      public string Code;
      public ushort Index;
        
      /*`<NCustomBegin>`*/
        /*`<NCustomEnd>`*/
    }
    
    /// <summary>
    /// Load hooks for the facade; each of them does nothing for this table.
    /// </summary>
    private class Extend : Swift.Infra.NFlyweight.IExtend
    {
      public Extend()
      {
      }

      #region IExtend Members
      public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) { }
      public void OnAfterLink() { }
      public void OnAfterValidate() { }
      #endregion
    }

    public class Serializer : Swift.Infra.NSheet.ISerializer
    {
        /*`<NCustomBegin>`*/
        public Serializer() { }
        public void Serialize(Swift.Infra.IO.AWriter writer) { }
        public void Deserialize(Swift.Infra.IO.AReader reader) { }
        public void Link() { }
        public void Validate() { }
        /*`<NCustomEnd>`*/
    }

    public class Static : Swift.Infra.NFlyweight.Facade<Class.Flyweight>
    {
      private static Static instance = new Static();
      public static Static Instance
      {
        get { return instance; }
      }
      
      /// <summary>
      /// Holds the BinaryFlyweight records that other tables, such as Job, look up by code.
      /// </summary>
      public Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }

      public Static() : base(new Extend())
      {
        this.BinaryContainer = new Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight>();

        this.SetSerializer(new Class.Serializer());
      }
    }
	
  }
}
