/*
 * Bag view contract for transaction sets: a screen position, closing, filling real or virtual
 * slots with items, selecting a slot with its item, and switching tab.
 */
using Logic.NFeature;
using NGameObject.NControl.NTransactionSet;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTransactionSet
{
    public interface IBag
    {
        Vector2 Position { get; }

        void Close();

        void SetSlot(BagSlot slot, Logic.NFeature.Item item);

        void SetVirtualSlot(BagSlot slot, Logic.NFeature.Item item);

        void SelectSlot(BagSlot BagSlot, Logic.NFeature.Item item);

        void SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab tab);
    }
}
