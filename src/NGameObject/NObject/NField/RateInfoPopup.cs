/*
 * Stores the rate info flyweight and the title for the rate info popup, and exposes its control
 * through a typed cast.
 */
using UnityEngine;
using Logic.NConfig;
using Flyweight = ClientLogic.Table.NFlyweight.NRandomBox.RateInfo.Flyweight;
using NGameObject.NControl;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RateInfoPopup : AObjectControl
		{
			public Flyweight RateInfoFlyweight;
            public string RateInfoTitle;
			public NGameObject.NControl.RateInfoPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.RateInfoPopup;
                }
            }
		}
	}
}
