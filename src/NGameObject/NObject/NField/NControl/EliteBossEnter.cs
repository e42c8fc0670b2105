/*
 * Implements IObjectControl directly instead of through AObjectControl and stores the control in
 * its own field; SetControl's as-cast stores null when given a control of another type.
 */
namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EliteBossEnter : IObjectControl
	{
		private NGameObject.NControl.EliteBossEnter _control = null;
		
		public NGameObject.NControl.EliteBossEnter Control { get { return _control; } }
		public void SetControl(NGameObject.NControl.IControl control) { _control = control as NGameObject.NControl.EliteBossEnter; }
        public NGameObject.NControl.IControl GetControl() { return _control; }
	}
}
