using System.Linq;
using NGameObject.NObject.NField.NHud.NProceduralHud;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DamageFontTests
    {
        // The glyph quads that the damage skin's procedural HUDs draw now: placed and not faded out.
        private static int Glyphs()
        {
            if (null == Pool.rootGo)
                return 0;
            int count = 0;
            foreach (Geometry geometry in Pool.rootGo.GetComponentsInChildren<Geometry>())
            {
                UnityEngine.Mesh mesh = geometry.GetComponent<UnityEngine.MeshFilter>().mesh;
                for (int v = 0; v + 3 < mesh.vertices.Length && v + 3 < mesh.colors.Length; v += 4)
                {
                    if (0f < mesh.colors[v].a && mesh.vertices[v] != mesh.vertices[v + 3])
                        count++;
                }
            }
            return count;
        }

        // A swing that hits nothing shows no number; the snail's hit shows its damage, 12, and the
        // snail's strike back the player's, 50, each in two digits of the plain skin, which fade
        // out when the number's time is over.
        [Fact]
        public void AHitShowsItsDamageInTheSkinsDigits()
        {
            Isolated.Run(typeof(DamageFontTests), nameof(HitShowsDamage));
        }

        private static void HitShowsDamage()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Until(() => Play.ServerSaid("Hero1 meets 2 monsters and drops"), "the field's snails");
                Play.Tap("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("hits nothing"), "the swing facing away");
                Play.Wait(10);
                Assert.Equal(0, Glyphs());

                Play.Tap("RightButton", 2);
                Play.Wait(10);
                Play.Tap("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("health 8/20"), "the first hit");
                Play.Until(() => 4 == Glyphs(), "the digits of 12 and 50");
                Play.Until(() => 0 == Glyphs(), "the number fading out", 200);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
