/*
 * Records which store, sub-tab and store type a store control shows, and exposes its attached
 * control cast to the matching type, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class Store : AObjectControl
    {
        public int StoreIndex { get; set; }
        public int SubTabIndex { get; set; }

        new public NGameObject.NControl.Store Control
        {
            get { return this.GetControl() as NGameObject.NControl.Store; }
        }

        public NGameObject.NControl.Store.StoreType StoreType { get; set; }
    }
}
