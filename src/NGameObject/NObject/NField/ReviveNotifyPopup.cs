/*
 * Exposes the revive notify popup control and keeps a UseHyper flag, which is false until it is
 * set.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class ReviveNotifyPopup : AObjectControl
		{
			public ReviveNotifyPopup(){
			}
			public NGameObject.NControl.ReviveNotifyPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.ReviveNotifyPopup;
                }
            }
			
			public bool UseHyper{get;set;}
		}
	}
}
