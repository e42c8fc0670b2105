/*
 * Tests LoadingIndicator against an input blocker built the way the UI root holds one. The tests
 * also check the action type codes that the logic's action stocks carry. Show activates the
 * blocker root and raises the static onUnload event once per showing. Hide deactivates the root
 * only when the indicator itself raised it. The indicator's state and its event handlers are
 * static, so every test hides the indicator, removes its handler and destroys its objects in
 * finally.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NFunctionTests
    {
        // The input blocker the way the UI root holds it: a root with its dimming panel, hidden.
        private static GameObject Blocker()
        {
            var root = new GameObject("InputBlocker");
            // The second test reaches this component through UIBase.InputBlocker.Instance once it
            // has been added here.
            var blocker = root.AddComponent<UIBase.InputBlocker>();
            var panel = new GameObject("Panel");
            panel.transform.parent = root.transform;
            blocker.Panel = panel.AddComponent<UIPanel>();
            // The root starts inactive, so the activeSelf checks measure only what Show and Hide
            // do.
            root.SetActive(false);
            return root;
        }

        [Fact]
        public void LoadingIndicatorBlocksTouchesWhileShownAndClearsCachesOncePerShowing()
        {
            GameObject root = Blocker();
            int unloads = 0;
            // Counts how many times onUnload is raised.
            System.Action count = () => unloads++;
            LoadingIndicator.onUnload += count;
            try
            {
                // A login and a purchase may both ask for it: the second request changes nothing.
                LoadingIndicator.Show();
                LoadingIndicator.Show();
                // Two Show calls raise onUnload only once.
                Assert.Equal(1, unloads);
                Assert.True(root.activeSelf);

                LoadingIndicator.Hide();
                Assert.False(root.activeSelf);

                // A later wait is a new loading start.
                LoadingIndicator.Show();
                // After a Hide, the next Show raises onUnload again, bringing the count to 2.
                Assert.Equal(2, unloads);
                Assert.True(root.activeSelf);
            }
            finally
            {
                // Hide runs even on failure, so the static showing state does not carry into the
                // next test.
                LoadingIndicator.Hide();
                LoadingIndicator.onUnload -= count;
                // DestroyImmediate removes the objects at once instead of at the end of a frame.
                Object.DestroyImmediate(root);
            }
        }

        [Fact]
        public void HidingTheLoadingIndicatorWhenItIsNotShownLeavesTheBlockerAlone()
        {
            GameObject root = Blocker();
            try
            {
                // Another owner (a tutorial step) has raised the blocker.
                UIBase.InputBlocker.Instance.Enable();
                // Hide without a matching Show must not deactivate a blocker that someone else
                // enabled.
                LoadingIndicator.Hide();
                Assert.True(root.activeSelf);
            }
            finally
            {
                Object.DestroyImmediate(root);
            }
        }
            [Fact]
        public void ActionStocksAreRoutedByTheTypeCodesTheLogicStocksCarry()
        {
            // Action.SetBase/SetJump/SetExtra pick the updater by these codes.
            Assert.Equal(NGameProcess.NField.NFunction.NActionType.BaseStand, Logic.NFeature.NProperty.NAction.NBase.Stand.Create(0, 0, false, 0, false).Type);
            // Every Create here gets zero, false or null arguments, so each asserted Type depends
            // only on the stock's class.
            Assert.Equal(NGameProcess.NField.NFunction.NActionType.BaseMoveDirection, Logic.NFeature.NProperty.NAction.NBase.MoveDirection.Create(0, 0, 100, true, true).Type);
            Assert.Equal(NGameProcess.NField.NFunction.NActionType.BaseVertical, Logic.NFeature.NProperty.NAction.NBase.Vertical.Create(0, 0, 100, true).Type);
            Assert.Equal(NGameProcess.NField.NFunction.NActionType.JumpLand, Logic.NFeature.NProperty.NAction.NJump.Land.Create(null).Type);
            Assert.Equal(NGameProcess.NField.NFunction.NActionType.JumpClimb, Logic.NFeature.NProperty.NAction.NJump.Climb.Create(null).Type);
            Assert.Equal(NGameProcess.NField.NFunction.NActionType.ExtraNormal, Logic.NFeature.NProperty.NAction.NExtra.Normal.Create(null).Type);
            Assert.Equal(NGameProcess.NField.NFunction.NActionType.ExtraDead, Logic.NFeature.NProperty.NAction.NExtra.Dead.Create(0).Type);
        }
    }
}
