/*
 * Loads the Client.Facial sheet into Flyweight rows and wires them up after loading and
 * validation. As each row loads, OnAfterLoad files it in the shared Static.HandleIndexTree under
 * its handle number. OnAfterValidate then walks every row to fill the four named shortcuts, turn
 * the ForcedType text into the enum, and link rows to stand faces from the character setting XML.
 * The facade is a lazily created singleton that holds the Extend hooks and the handle dictionary.
 */
namespace ClientLogic.Table.NFlyweight.NCharacter {
  public class Facial {

    [Swift.Infra.NFlyweight.Flyweight("Client.Facial")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      /// <summary>
      /// Shared by every Flyweight instance; each constructor bumps it, so handle numbers run 1, 2,
      /// 3 in construction order.
      /// </summary>
      static private ushort s_handleIndex = 0;
      public ushort HandleIndex;
      public Swift.Infra.NFlyweight.Code Code;
      public Swift.Infra.NFlyweight.Text Animation;
      public Swift.Infra.NFlyweight.Integer Length;
      public Swift.Infra.NFlyweight.Integer Interval;
      public Swift.Infra.NFlyweight.Text ForcedTypeCode;
      public EForcedType ForcedType;

      public Flyweight() {
        // Increments before assigning, so the first row gets 1 and 0 is never handed out.
        s_handleIndex++;
        HandleIndex = s_handleIndex;

        Code = new Swift.Infra.NFlyweight.Code("Code", this);
        Animation = new Swift.Infra.NFlyweight.Text("Animation", this);
        Length = new Swift.Infra.NFlyweight.Integer("Length", this);
        Interval = new Swift.Infra.NFlyweight.Integer("Interval", this);

        ForcedTypeCode = new Swift.Infra.NFlyweight.Text("ForcedType", this);
        ForcedTypeCode.SetDefault("All");
        // Matches the "All" text default so a fresh row is consistent; the sheet text only reaches
        // this enum when OnAfterValidate runs.
        ForcedType = Facial.Flyweight.EForcedType.All;
      }

      public enum EForcedType {
        All,
        Same,
        None,
      }
    }

    private class Extend : Swift.Infra.NFlyweight.IExtend {
      public Extend() {
      }

      public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
        var f = flyweight as Facial.Flyweight;
        // Keys the row by the handle its constructor assigned, so rows can be found by handle
        // without scanning Container.
        Facial.Static.Instance.HandleIndexTree.Add(f.HandleIndex, f);
      }

      public void OnAfterLink() {

      }

      public void OnAfterValidate() {
        foreach (var a in Facial.Static.Instance.Container) {
          var f = a as Facial.Flyweight;
          // Codes other than these four leave the shortcuts alone; if two rows share one of these
          // codes, the later row in Container order wins.
          if (f.Code.Value.Equals("Default")) {
            Facial.Static.Instance.Default = f;
          } else if (f.Code.Value.Equals("LevelUp")) {
            Facial.Static.Instance.LevelUp = f;
          } else if (f.Code.Value.Equals("Hit")) {
            Facial.Static.Instance.Hit = f;
          } else if (f.Code.Value.Equals("Ghost")) {
            Facial.Static.Instance.Ghost = f;
          }

          // Any text other than "Same" or "None", including the "All" default, becomes All.
          if (f.ForcedTypeCode.Value.Equals("Same")) {
            f.ForcedType = Facial.Flyweight.EForcedType.Same;
          } else if (f.ForcedTypeCode.Value.Equals("None")) {
            f.ForcedType = Facial.Flyweight.EForcedType.None;
          } else {
            f.ForcedType = Facial.Flyweight.EForcedType.All;
          }

          ClientLogic.NXml.NCharacter.NSetting.NData.Face face = null;
          // Rows whose code has no stand face skip both the back link and the length check, so a
          // zero Length passes for them.
          ClientLogic.NXml.XmlData.CharacterSetting.DicStandFace.TryGetValue(f.Code.Value, out face);
          if (face != null) {
            face.Flyweight = f;
            if (f.Length.Value <= 0) {
              Swift.Infra.NSheet.Static.Error.CriticalLoadFail("Length", "Wrong FacialAnimationLength " + f.Code.Value, "잘못된 FacialAnimationLength " + f.Code.Value);
            }

          }
        }
      }
    }

    public class Static : Swift.Infra.NFlyweight.Facade<Facial.Flyweight> {
      private static Facial.Static instance = null;
      public static Facial.Static Instance {
        get {
          if (instance == null) {
            instance = new Facial.Static();
          }
          return instance;
        }
      }

      public Facial.Flyweight Default { get; set; }
      public Facial.Flyweight LevelUp { get; set; }
      public Facial.Flyweight Hit { get; set; }
      public Facial.Flyweight Ghost { get; set; }

      public System.Collections.Generic.Dictionary<ushort, Facial.Flyweight> HandleIndexTree { get; private set; }

      public Static()
        : base(new Facial.Extend()) {
        HandleIndexTree = new System.Collections.Generic.Dictionary<ushort, Facial.Flyweight>();
      }
    }
  }
}
