/*
 * Exposes the Option control through a typed cast of GetControl and stores a CommandValue string
 * for callers to set.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class Option : AObjectControl
		{
			public NGameObject.NControl.Option Control {
                get {
                    return this.GetControl() as NGameObject.NControl.Option;
                }
            }
			
			public string CommandValue{get;set;}
		}
	}
}
