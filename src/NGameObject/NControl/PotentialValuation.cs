/*
 * Wraps a transaction-set PotentialValuation component. Both overrides are empty, so this control
 * pushes no back button and sets no tutorial.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using NGameObject.NObject.NField.NControl;
	
	public class PotentialValuation : IControl
	{
		public NGameObject.NControl.NTransactionSet.PotentialValuation Valuation;
		
		public override void SetBackButton()
		{
			
		}

		public override void SetTutorial()
		{
			
		}
	}
}
