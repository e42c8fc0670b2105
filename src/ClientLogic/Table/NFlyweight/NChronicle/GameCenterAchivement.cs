/*
 * Binds the Client.GameCenterAchivement sheet to a flyweight with no columns of its own. The hooks
 * are empty, and the facade is created eagerly.
 */
namespace ClientLogic.Table.NFlyweight.NChronicle {
  public class GameCenterAchivement {

    [Swift.Infra.NFlyweight.Flyweight("Client.GameCenterAchivement")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Flyweight() {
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

    public class Static : Swift.Infra.NFlyweight.Facade<GameCenterAchivement.Flyweight> {
      static private ClientLogic.Table.NFlyweight.NChronicle.GameCenterAchivement.Static instance = new GameCenterAchivement.Static();
      static public ClientLogic.Table.NFlyweight.NChronicle.GameCenterAchivement.Static Instance {
        get {
          return instance;
        }
      }

      public Static()
        : base(new GameCenterAchivement.Extend()) {
      }
    }
  }
}
