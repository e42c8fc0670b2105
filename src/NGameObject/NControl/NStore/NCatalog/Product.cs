/*
 * Catalog page that owns the product list and empties it each time the page is initialized.
 */
using UIBase.NComponent;

namespace NGameObject.NControl.NStore.NCatalog
{
    public class Product : ICatalog
    {
        public CUIListNew ProductList;

        public int MaxCardCount = 6;

        public override void Initialize(bool swap)
        {
            this.gameObject.SetActive(false);

            this.Clear();
        }

        public override void BackButtonEvent()
        {
        }

        /// <summary>
        /// Destroys each row's game object before RemoveAll empties the list. Unity delays Destroy
        /// until the end of the frame, so the loop can still walk the list safely while it runs.
        /// </summary>
        public void Clear()
        {
            foreach (var item in this.ProductList.ListItem)
            {
                Destroy(item.Item.gameObject);
            }
            this.ProductList.RemoveAll();
        }
    }
}
