/*
 * Loads Client.Offset rows, each made of a Code, an Index and a nested Resource sub-flyweight that
 * holds a single Name text column. The load hooks add nothing, and the facade is a lazily created
 * singleton.
 */
namespace ClientLogic.Table.NFlyweight.NCharacter {
  public class Offset {

    /// <summary>
    /// Sub-flyweight attached to its parent row; it carries the Name text column.
    /// </summary>
    public class Resource : Swift.Infra.NFlyweight.SubFlyweight {
      public Swift.Infra.NFlyweight.Text Name;

      public Resource(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
        : base(name, flyweight) {
        Name = new Swift.Infra.NFlyweight.Text("Name", this);
      }
    }


    [Swift.Infra.NFlyweight.Flyweight("Client.Offset")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Code Code;
      public Swift.Infra.NFlyweight.Index Index;
      public Offset.Resource Resource;

      public Flyweight() {
        Code = new Swift.Infra.NFlyweight.Code("Code", this);
        Index = new Swift.Infra.NFlyweight.Index("Index", this);
        this.Resource = new Offset.Resource("Resource", this);
      }
    }

    private class Extend : Swift.Infra.NFlyweight.IExtend {
      public Extend() {
      }

      public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
      }

      public void OnAfterLink() {

      }

      public void OnAfterValidate() {
      }
    }

    public class Static : Swift.Infra.NFlyweight.Facade<Offset.Flyweight> {
      static private Offset.Static instance = null;
      public static Offset.Static Instance {
        get {
          if (instance == null) {
            instance = new Offset.Static();
          }
          return instance;
        }
      }

      public Static()
        : base(new Offset.Extend()) {
      }
    }
  }
}
