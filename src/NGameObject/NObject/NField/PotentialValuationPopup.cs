/*
 * Stores the item and a long Metho amount for the potential valuation popup, and exposes its
 * control through a typed cast.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
using Logic.NFeature;
namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class PotentialValuationPopup : AObjectControl
        {
            public NGameObject.NControl.PotentialValuationPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PotentialValuationPopup;
                }
            }
            public Item Item;
            public long Metho;
        }
    }
}
