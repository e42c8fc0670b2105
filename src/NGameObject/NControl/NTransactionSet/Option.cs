/*
 * Holds the type and value text labels of one option row.
 */
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet
{
	public class Option : MonoBehaviour 
	{
		public UIBase.NComponent.CUIText Type;
		public UIBase.NComponent.CUIText Value;
	}
}
