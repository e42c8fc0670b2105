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

        // A size other than the screen's that the slider is dragged to moves the camera and is kept
        // in the option file, and OK leaves the camera at it; a size dragged to and then closed
        // (the back key) goes back to the size the page opened with, in the camera and the file.
        [Fact]
        public void DraggedSizeIsKeptByOKAndUndoneByClose()
        {
            Isolated.Run(typeof(CameraSizeTests), nameof(DraggedSize));
        }

        private static void DraggedSize()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                OpenPage();
                Play.Drag("camerasizesetting(Clone)/GameCameraRevisionSetSlider", 0.5f);
                Assert.Equal(270f, Field().Camera.GameCamera.orthographicSize);
                Assert.Equal(270f, SavedSize());
                Play.Tap("camerasizesetting(Clone)/OKButton");
                Play.Until(() => null == Field().CameraSizeSetting, "the page closed by OK");
                Assert.Equal(270f, Field().Camera.GameCamera.orthographicSize);

                OpenPage();
                Play.Drag("camerasizesetting(Clone)/GameCameraRevisionSetSlider", 0.25f);
                Assert.Equal(225f, Field().Camera.GameCamera.orthographicSize);
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == Field().CameraSizeSetting, "the page closed by the back key");
                Assert.Equal(270f, Field().Camera.GameCamera.orthographicSize);
                Assert.Equal(270f, SavedSize());
            }
            finally
            {
                Play.Stop();
            }
        }

        // A size the page's slider is dragged to moves the camera, is kept by OK and shows on the camera; the setting
        // tab's Share row saves its step where the camera keeps its size, and the camera takes that
        // step as no size of its range and goes back to the screen's own size (half the 720-high
        // screen), the row showing the step.
        [Fact]
        public void ShareStepBringsTheCameraBackToTheScreensSize()
        {
            Isolated.Run(typeof(CameraSizeTests), nameof(ShareStep));
        }

        private static void ShareStep()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                OpenPage();
                Play.Drag("camerasizesetting(Clone)/GameCameraRevisionSetSlider", 0f);
                Assert.Equal(180f, Field().Camera.GameCamera.orthographicSize);
                Play.Tap("camerasizesetting(Clone)/OKButton");
                Play.Until(() => null == Field().CameraSizeSetting, "the page closed by OK");
                Assert.Equal(180f, Field().Camera.GameCamera.orthographicSize);
                Assert.Equal(180f, SavedSize());

                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != Field().NewOption && null != Field().NewOption.Control, "the option window");
                Play.Tap("SettingTab");
                Play.Tap("Share/Step1");
                Assert.Equal(1, Field().NewOption.Control.Setting_new.TabList[2].SelectIndex);
                Assert.Equal(360f, Field().Camera.GameCamera.orthographicSize);
                Assert.Equal(360f, SavedSize());
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
