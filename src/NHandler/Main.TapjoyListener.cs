namespace NHandler
{
    public partial class Main
    {
        private NGameObject.NTapjoy.TapjoyListener tapjoyListener;

        /// <summary>
        /// The Tapjoy listener, a component of the root object, attached when first asked for.
        /// </summary>
        public NGameObject.NTapjoy.TapjoyListener TapjoyListener
        {
            get
            {
                if (null == this.tapjoyListener)
                {
                    this.tapjoyListener = this.gameObject.AddComponent<NGameObject.NTapjoy.TapjoyListener>();
                }
                return this.tapjoyListener;
            }
        }
    }
}
