/*
 * Loads Client.Race rows and links each one, by Code, to the matching row of the logic Race table.
 * The facade's container is paired with the logic container when it is built. OnAfterLink then
 * sets both directions: Logic on this row and pair on the logic row.
 */
namespace ClientLogic.Table.NFlyweight.NCharacter {
  public class Race {

    [Swift.Infra.NFlyweight.Flyweight("Client.Race")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Code Code;
      public Swift.Infra.NFlyweight.Index Index;
      public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight> RaceSelectTexture;
      public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight> CharacterCreateTexture;
      /// <summary>
      /// A plain field set only in OnAfterLink; it stays null for rows whose code has no logic
      /// match.
      /// </summary>
      public Logic.NTable.NFlyweight.NCharacter.Race.Flyweight Logic;

      public Flyweight() {
        Code = new Swift.Infra.NFlyweight.Code("Code", this);
        Index = new Swift.Infra.NFlyweight.Index("Index", this);
        RaceSelectTexture = new Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight>("RaceSelectTexture", this);
        CharacterCreateTexture = new Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight>("CharacterCreateTexture", this);
      }
    }

    private class Extend : Swift.Infra.NFlyweight.IExtend {
      public Extend() {
      }

      public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
      }

      public void OnAfterLink() {
        foreach (var a in Race.Static.Instance.Container) {
          var raceFlyweight = a as Race.Flyweight;
          // The match is by the Code text, so client and logic sheets must use identical codes.
          Logic.NTable.NFlyweight.NCharacter.Race.Flyweight race = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(raceFlyweight.Code.Value);
          if (race == null) {
            Swift.Infra.NSheet.Static.Error.LinkFail("Code", "Not Exist Code " + raceFlyweight.Code.Value, "존재하지 않는 Code " + raceFlyweight.Code.Value);
            // Skips the back link for an unmatched code, so that row keeps a null Logic.
            continue;
          }

          raceFlyweight.Logic = race;
          // Sets the reverse link, so the logic race row can reach this client row through pair.
          race.pair = raceFlyweight;
        }
      }

      public void OnAfterValidate() {
      }
    }



    public class Static : Swift.Infra.NFlyweight.Facade<Race.Flyweight> {
      /// <summary>
      /// Built eagerly when the type initialises, which also forces the logic Race facade named on
      /// the pair line to be created.
      /// </summary>
      static private Race.Static instance = new Race.Static();
      static public Race.Static Instance {
        get {
          return instance;
        }
      }

      public Static()
        : base(new Race.Extend()) {
        Container.Pair = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container;
      }
    }
  }
}
