/*
 * Holds the state of a suit transaction: the selected tab code, the focused suit slot, and the
 * stored control reference.
 */
using UnityEngine;
using Swift;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        namespace NTransactionSet
        {
            public class Suit
            {
                NGameObject.NControl.NTransactionSet.Suit _control;

                public NGameObject.NControl.NTransactionSet.Suit Control
                {
                    get
                    {
                        return this._control;
                    }
                }

				public string SelectedSuitTabCode { get; set; }

                public Logic.NFeature.NProperty.Suit.Slot FocusSuitItem { get; set; }
            }
        }
    }
}
