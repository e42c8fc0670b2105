/*
 * Wraps a transaction-set disassemble component. It registers no back button, and SetTutorial does
 * nothing.
 */
using Logic;
using Logic.NFeature;
using Logic.NProtocol;
using NGameObject.NControl.NTransactionSet;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    public class Disassemble : IControl
    {
        public NGameObject.NControl.NTransactionSet.Disassemble disassemble;

        public override void SetBackButton()
        {
            return;
        }

        public override void SetTutorial()
        {
        }
    }
}
