/*
 * Stores the new potential grade flyweight and the valued item for the revaluation choice popup,
 * and exposes its control.
 */
using Logic.NFeature;
using PotentialGrade = Logic.NTable.NFlyweight.NPotential.PotentialGrade;
using Logic.NFeature.NItem;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{ 
		public class PotentialRevaluationChoosePopup : AObjectControl
		{
			public PotentialGrade.BinaryFlyweight newGradeFlyweight;
			public Item valuedItem;
			
			public NGameObject.NControl.PotentialRevaluationChoosePopup Control {
				get {
					return this.GetControl() as NGameObject.NControl.PotentialRevaluationChoosePopup;
				}
			}
		}
	}
}
