/*
 * Exposes the potential valuation control and the Valuation transaction set reached through it,
 * and keeps a SelectList of chosen items that is created with the object.
 */
using UnityEngine;
using Swift;
using Logic.NConfig;
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialValuation : AObjectControl
        {
            public NGameObject.NControl.PotentialValuation Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PotentialValuation;
                }
            }
            public NGameObject.NControl.NTransactionSet.PotentialValuation Valuation
            {
                get
                {
                    // Throws when GetControl gives no PotentialValuation control, because Control
                    // is then null.
                    return this.Control.Valuation;
                }
            }
			
			private SelectList selectList = new SelectList();

            public SelectList SelectList
            {
                get
                {
                    return this.selectList;
                }
            }
		}
	}
}
