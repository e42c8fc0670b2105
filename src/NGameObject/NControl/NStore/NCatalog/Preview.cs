/*
 * Catalog page made of a view box, a cart and a display panel, with a default limit of four cards.
 */
using locTable = ClientLogic.Table.NFlyweight.NLanguage.Language;

namespace NGameObject.NControl.NStore.NCatalog
{
    public class Preview : ICatalog
    {
        public NGameObject.NControl.NStore.NCatalog.NPreview.ViewBox ViewBox;
        public NGameObject.NControl.NStore.NCatalog.NPreview.Cart Cart;
        public NGameObject.NControl.NStore.NCatalog.NPreview.Display Display;

        public int MaxCardCount = 4;



        /// <summary>
        /// Hides the page. ViewBox and Cart are reset only when swap is true, while Display is
        /// reset on every call.
        /// </summary>
        public override void Initialize(bool swap)
        {
            this.gameObject.SetActive(false);
            if (swap)
            {
                this.ViewBox.Initialize();
                this.Cart.Initialize();
            }

            this.Display.Initialize();
        }

        /// <summary>
        /// Left empty, so the back button does nothing extra on this page.
        /// </summary>
        public override void BackButtonEvent()
        {
        }
    }
}
