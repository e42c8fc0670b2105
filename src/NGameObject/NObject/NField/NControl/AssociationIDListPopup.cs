/*
 * Holds a list of IDs and the selected ID for the ID list popup, both null until callers set them.
 * It exposes the popup's control through an as-cast of GetControl().
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
	public class AssociationIDListPopup : AObjectControl
	{
		public List<string> listID;
		public string selectedID;

		public NGameObject.NControl.NAssociationPopup.AssociationIDListPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NAssociationPopup.AssociationIDListPopup;
			}
		}

		public AssociationIDListPopup()
		{

		}
	}
}
