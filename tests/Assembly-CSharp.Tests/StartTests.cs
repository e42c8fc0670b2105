using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StartTests
    {
        // The player wakes the scene's UI root and NHandler.Main; the logo scene checks the
        // version against the build-in version table, plays its logo once and starts the title scene.
        [Fact]
        public void TheStartGoesFromTheLogoSceneToTheTitleScene()
        {
            new GameObject("UIMain").AddComponent<UIBase.UIMain>();
            new GameObject("Main").AddComponent<NHandler.Main>();

            for (int frame = 0; frame < 300 && null == NGameObject.NObject.Static.Instance.Title; frame++)
            {
                FrameLoop.RunFrame();
            }

            Assert.NotNull(NGameObject.NObject.Static.Instance.Title);
        }
    }
}
