/*
 * Exposes one screen effect component and registers no back-button target.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ScreenFx : IControl
    {
        #region Member/Nested
        public CUIScreenEffect2 ScreenEffect = null;
		#endregion
		
		#region Method
		public override void SetBackButton() {}
        #endregion
    }
}
