/*
 * Holds the input for potential revaluation: the target item, the cube item with its index and
 * name, the shortfall amounts, and a SelectList of chosen items. The Valuation transaction set is
 * reached through the loaded control.
 */
using UnityEngine;
using Swift;
using Logic.NConfig;
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialRevaluation : AObjectControl
        {
            public NGameObject.NControl.PotentialRevaluation Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PotentialRevaluation;
                }
            }
            public NGameObject.NControl.NTransactionSet.PotentialRevaluation Valuation
            {
                get
                {
                    // Throws when GetControl gives no PotentialRevaluation control, because
                    // Control is then null.
                    return this.Control.Valuation;
                }
            }

            public Item Item;
            public Item CubeItem;
            public int CubeItemIndex;
            public string CubeName;

            public long lackMetho;
            public int lackCube;
			
			/// <summary>
			/// Created with the object, so SelectList never returns null.
			/// </summary>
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
