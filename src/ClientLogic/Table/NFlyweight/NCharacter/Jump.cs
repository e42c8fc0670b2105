/*
 * Loads the Client.Jump sheet into Index-keyed rows of four integer columns, two rise values and
 * two fall values, with no extra processing in any load hook. The facade is a lazily created
 * singleton.
 */
namespace ClientLogic.Table.NFlyweight.NCharacter {
  public class Jump {

    [Swift.Infra.NFlyweight.Flyweight("Client.Jump")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Index Index;
      public Swift.Infra.NFlyweight.Integer RiseValue;
      public Swift.Infra.NFlyweight.Integer RiseTime;
      public Swift.Infra.NFlyweight.Integer FallValue;
      public Swift.Infra.NFlyweight.Integer FallTime;

      /// <summary>
      /// Index, RiseValue, RiseTime, FallValue and FallTime are bound to sheet columns here.
      /// </summary>
      public Flyweight() {
        Index = new Swift.Infra.NFlyweight.Index("Index", this);
        RiseValue = new Swift.Infra.NFlyweight.Integer("RiseValue", this);
        RiseTime = new Swift.Infra.NFlyweight.Integer("RiseTime", this);
        FallValue = new Swift.Infra.NFlyweight.Integer("FallValue", this);
        FallTime = new Swift.Infra.NFlyweight.Integer("FallTime", this);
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

    public class Static : Swift.Infra.NFlyweight.Facade<Jump.Flyweight> {
      static private Jump.Static instance = null;
      /// <summary>
      /// Created on first access, not when the type initialises; every caller shares the single
      /// instance afterwards.
      /// </summary>
      public static Jump.Static Instance {
        get {
          if (instance == null) {
            instance = new Jump.Static();
          }
          return instance;
        }
      }

      public Static()
        : base(new Jump.Extend()) {
      }
    }
  }
}
