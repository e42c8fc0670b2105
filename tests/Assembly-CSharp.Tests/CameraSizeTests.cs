using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class CameraSizeTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static float SavedSize()
        {
            var table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            return float.Parse(NBase.NFileCache.NFunction.Config.GetCell(table, "Default_Option_2"));
        }

        private static void OpenPage()
        {
            Play.Tap("OptionMenu/Button");
            Play.Until(() => null != Field().NewOption && null != Field().NewOption.Control, "the option window");
            Play.Tap("SettingTab");
            Play.Tap("CamerasettingBtn");
            Play.Until(() => null != Field().CameraSizeSetting && null != Field().CameraSizeSetting.Control, "the camera size page");
        }

        // The option window's camera size button opens the camera size page in its place: the main
        // interface and the input blocker step aside and the slider stands at the camera's saved
        // size; its OK button closes it with the main interface back and the camera at that size,
        // and the back key closes it as its close button does.
        [Fact]
        public void CameraSizePageOpensAtTheSavedSize()
        {
            Isolated.Run(typeof(CameraSizeTests), nameof(CameraSizePage));
        }

        private static void CameraSizePage()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                OpenPage();
                Assert.Null(Field().NewOption);
                Assert.False(Field().MainInterface.Control.gameObject.activeSelf);
                Assert.False(UIBase.InputBlocker.Instance.gameObject.activeSelf);
                float size = Field().Camera.GameCamera.orthographicSize;
                Assert.Equal(SavedSize(), size);
                Assert.Equal((size - 180f) / 180f, Field().CameraSizeSetting.Control.GameCameraRevisionSetSlider.value);

                Play.Tap("camerasizesetting(Clone)/OKButton");
                Play.Until(() => null == Field().CameraSizeSetting, "the page closed by OK");
                Assert.True(Field().MainInterface.Control.gameObject.activeSelf);
                Assert.Equal(size, Field().Camera.GameCamera.orthographicSize);

                OpenPage();
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == Field().CameraSizeSetting, "the page closed by the back key");
                Assert.True(Field().MainInterface.Control.gameObject.activeSelf);
                Assert.Equal(size, SavedSize());
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
