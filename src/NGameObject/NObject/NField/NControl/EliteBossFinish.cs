/*
 * Keeps its own reference to the elite boss finish control through IObjectControl. GetControl
 * returns that same field, and SetControl stores null for any other control type.
 */
namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EliteBossFinish : IObjectControl
	{
		private NGameObject.NControl.EliteBossFinish _control = null;
		
		public NGameObject.NControl.EliteBossFinish Control { get { return _control; } }
		public void SetControl(NGameObject.NControl.IControl control) { _control = control as NGameObject.NControl.EliteBossFinish; }
        public NGameObject.NControl.IControl GetControl() { return _control; }
	}
}
