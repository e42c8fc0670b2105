namespace NHandler
{
    public partial class Main
    {
        private NGameObject.NToy.ToyListener toyListener;

        /// <summary>
        /// The platform SDK's listener, a component of the root object, attached when first asked
        /// for.
        /// </summary>
        public NGameObject.NToy.ToyListener ToyListener
        {
            get
            {
                if (null == this.toyListener)
                {
                    this.toyListener = this.gameObject.AddComponent<NGameObject.NToy.ToyListener>();
                }
                return this.toyListener;
            }
        }
    }
}
