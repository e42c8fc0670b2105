/*
 * Calls GameItem reply handlers directly against a bare field. NewField creates a Field with
 * GetUninitializedObject, so no constructor or field initialiser runs, and sets it as the static
 * Field. Each test keeps the previous Field and restores it in finally, so later tests see it
 * unchanged. The reply handler is created by reflection from the assembly that holds the controls.
 */
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MasterPieceAndBindItemTests
    {
        private static Logic.NEvent.IGameItem GameItemSink()
        {
            Type type = typeof(NGameObject.NControl.MasterPiece).Assembly.GetType("NGameProcess.NField.NHandler.NSwift.GameItem");
            return (Logic.NEvent.IGameItem)Activator.CreateInstance(type, true);
        }

        private static NGameObject.NObject.Field NewField()
        {
            var field = (NGameObject.NObject.Field)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(NGameObject.NObject.Field));
            NGameObject.NObject.Static.Instance.Field = field;
            return field;
        }

        [Fact]
        public void MasterPieceReplyStartsTheCurtainWithTheResult()
        {
            var saved = NGameObject.NObject.Static.Instance.Field;
            try
            {
                var field = NewField();
                var masterPiece = new NGameObject.NObject.NField.NControl.MasterPiece();
                masterPiece.SetControl(new GameObject("MasterPiece").AddComponent<NGameObject.NControl.MasterPiece>());
                field.MasterPiece = masterPiece;
                // The item is also made without a constructor. The handler only has to keep the
                // reference, which Assert.Same checks.
                var item = (Logic.NFeature.Item)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(Logic.NFeature.Item));

                // The second argument is null; the test asserts only the stored result item and
                // the curtain state.
                GameItemSink().OnMasterPiece(item, null);

                Assert.Same(item, masterPiece.ResultItem);
                // Ready is the curtain state expected once the reply has arrived.
                Assert.Equal(NGameObject.NControl.MasterPiece.CurtainState.Ready, masterPiece.Control.state);
            }
            finally
            {
                NGameObject.NObject.Static.Instance.Field = saved;
            }
        }

        [Fact]
        public void RefusedKarmaScissorsUnlockTheBindItemPopup()
        {
            var saved = NGameObject.NObject.Static.Instance.Field;
            try
            {
                var field = NewField();
                var control = new GameObject("BindItemPopup").AddComponent<NGameObject.NControl.BindItemPopup>();
                control.Confirm = new GameObject("Confirm").AddComponent<CUIButton>();
                control.Close = new GameObject("Close").AddComponent<CUIButton>();
                control.ItemChangeButton = new GameObject("Change").AddComponent<CUIButton>();
                var popup = new NGameObject.NObject.NField.NControl.BindItemPopup();
                popup.SetControl(control);
                field.BindItemPopup = popup;
                // The popup is locked before the refusal arrives. After it, both Confirm and Close
                // must carry a handler again. ItemChangeButton is given an object too, but only
                // the other two are checked.
                control.Lock();

                GameItemSink().OnUseKarmaScissorsFail();

                Assert.NotNull(control.Confirm.Handler);
                Assert.NotNull(control.Close.Handler);
            }
            finally
            {
                NGameObject.NObject.Static.Instance.Field = saved;
            }
        }
    }
}
