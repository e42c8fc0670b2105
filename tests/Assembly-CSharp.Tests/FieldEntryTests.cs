using Xunit;

namespace AssemblyCSharp.Tests
{
    public class FieldEntryTests
    {
        // From the start as the player goes: the guest logs in and joins a channel, creates a
        // character in the lobby and starts the game with it; the field scene opens the world of
        // the join answer, builds the player's agent standing on its terrain, opens the main
        // interface, and tells the server stand-in that the world is open.
        [Fact]
        public void ANewCharacterEntersTheField()
        {
            Isolated.Run(typeof(FieldEntryTests), nameof(EnterTheField));
        }

        private static void EnterTheField()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Assert.Null(NGameObject.NObject.Static.Instance.Lobby);
                Assert.Equal("Field01", field.World.Flyweight.Code);
                Assert.Same(Logic.Static.Entity.User, field.PC.LogicAgent);
                Assert.NotNull(field.PC.Creature);
                Assert.Equal(1, field.PC.ActionNew.Walker.Terrain.Index);
                Assert.Equal("Stand", field.PC.ActionNew.Stock.Base.Name);
                Assert.Same(field.PC, field.Camera.LookTarget);
                Assert.True(field.MainInterface.Control.gameObject.activeInHierarchy);
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 1"), "the world's sync");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
