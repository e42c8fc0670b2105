/*
 * List row for the product catalog. CardList holds the Card components shown together in the row;
 * the row has no behaviour of its own.
 */
using System.Collections.Generic;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NProduct
{
    public class ProductItem : UIListItem
    {
        public ProductItem()
        {
        }

        public List<Card> CardList;
    }
}
