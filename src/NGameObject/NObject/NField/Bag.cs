/*
 * Holds the state of a bag transaction screen: the EType mode it serves and the selected tab code,
 * next to a Control property that returns the stored _control reference.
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
            public class Bag
            {
                NGameObject.NControl.NTransactionSet.Bag _control;

                public NGameObject.NControl.NTransactionSet.Bag Control
                {
                    get
                    {
                        return this._control;
                    }
                }

                /// <summary>
                /// None is the first EType member, so a new Bag reports None until a caller assigns
                /// a mode.
                /// </summary>
                public Bag.EType Type { get; set; }

				public string SelectedBagTabCode { get; set; }

                public enum EType
                {
                    None,
                    Suit,
                    Storage,
                    Shop,
					PotentialValuation,
					PotentialRevaluation,
					Disassemble,
					GoldLeaf,
					EventCoinShop,
					JewelCombine,
					JewelTransform,
					Mureung,
					GoldApplePieceShop
                }
            }
        }
    }
}
