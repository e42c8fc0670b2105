/*
 * Wraps a transaction-set revaluation panel; SetBackButton pushes that panel's CloseButton onto
 * StackBackButton, and SetTutorial is empty.
 */
using UnityEngine;

using NGameObject.NControl.NTransactionSet;


namespace NGameObject.NControl
{
    public class PotentialRevaluation : IControl
    {
        public NGameObject.NControl.NTransactionSet.PotentialRevaluation Valuation;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.Valuation.CloseButton);
        }

        public override void SetTutorial()
        {
        }
    }
}
