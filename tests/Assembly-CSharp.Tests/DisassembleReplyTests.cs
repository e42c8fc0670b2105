/*
 * Checks that the disassemble reply passes its result to the disassemble panel and starts its
 * effect. GameItemSink looks up the handler type by name in the assembly holding DisassembleNew
 * and creates it with nonPublic set to true, so a non-public constructor is allowed. The test puts
 * a bare Field in the shared Static instance for the run and restores the old one in finally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DisassembleReplyTests
    {
        private static Logic.NEvent.IGameItem GameItemSink()
        {
            // GetType returns null for an unknown name, and CreateInstance then throws.
            Type type = typeof(NGameObject.NControl.DisassembleNew).Assembly.GetType("NGameProcess.NField.NHandler.NSwift.GameItem");
            return (Logic.NEvent.IGameItem)Activator.CreateInstance(type, true);
        }

        [Fact]
        public void DisassembleReplyStartsTheWindowEffectWithTheResult()
        {
            var saved = NGameObject.NObject.Static.Instance.Field;
            try
            {
                // GetUninitializedObject builds the Field without running its constructor, so only
                // what is set below is filled in.
                var field = (NGameObject.NObject.Field)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(NGameObject.NObject.Field));
                NGameObject.NObject.Static.Instance.Field = field;
                var panel = new NGameObject.NObject.NField.NControl.DisassembleNew();
                panel.SetControl(new GameObject("DisassembleNew").AddComponent<NGameObject.NControl.DisassembleNew>());
                field.DisassembleNew = panel;

                var result = new Dictionary<short, int> { { 5, 2 } };
                // 30 is the gold leaf count; the panel must keep it along with the very same
                // result dictionary.
                GameItemSink().OnDisassemble(result, 30);

                Assert.Equal(NGameObject.NObject.NField.NControl.DisassembleNew.State.Start, panel.state);
                Assert.Same(result, panel.ResultTree);
                Assert.Equal(30, panel.GoldleafCount);
            }
            finally
            {
                // The field is restored so that later tests see the shared instance as it was.
                NGameObject.NObject.Static.Instance.Field = saved;
            }
        }
    }
}
