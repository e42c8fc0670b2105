/*
 * Holds the selected bag tab code and bag type next to the bag's UI control; Control reads through
 * GetControl(), not the private control field.
 */
using NGameObject.NObject.NField.NControl.NCommon;
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class Bag : AObjectControl
	{
		public string SelectedBagTabCode;
		private NGameObject.NControl.Bag control;

		public NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType BagType;

		public NGameObject.NControl.Bag Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.Bag;
			}
		}
	}
}
