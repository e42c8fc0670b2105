/*
 * Exposes a jewel transaction-set reference; its back-button and tutorial hooks do nothing.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
	public class JewelAttach : IControl
	{
		public NTransactionSet.Jewel jewel;

		public override void SetBackButton()
		{

		}

		public override void SetTutorial()
		{

		}
	}
}
