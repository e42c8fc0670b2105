/*
 * Loads Client.EventDutyIcon rows of an Index and an IconName text column. None of the hooks adds
 * anything, and the facade is created eagerly when its type initialises.
 */
namespace ClientLogic.Table.NFlyweight.NChronicle {
  public class EventDutyIcon {

    [Swift.Infra.NFlyweight.Flyweight("Client.EventDutyIcon")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Index Index;
      public Swift.Infra.NFlyweight.Text IconName;

      public Flyweight() {
        Index = new Swift.Infra.NFlyweight.Index("Index", this);
        IconName = new Swift.Infra.NFlyweight.Text("IconName", this);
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

    public class Static : Swift.Infra.NFlyweight.Facade<EventDutyIcon.Flyweight> {
      static private ClientLogic.Table.NFlyweight.NChronicle.EventDutyIcon.Static instance = new EventDutyIcon.Static();
      static public ClientLogic.Table.NFlyweight.NChronicle.EventDutyIcon.Static Instance {
        get {
          return instance;
        }
      }

      public Static()
        : base(new EventDutyIcon.Extend()) {
      }
    }
  }
}
