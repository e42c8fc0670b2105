using UIBase.NComponent;

namespace NGameObject.NControl.NStore.NCatalog.NPreview
{
    /// <summary>
    /// Product strip of the preview page.
    /// </summary>
    public class Display : UnityEngine.MonoBehaviour
    {
        public CUIListNew ProductList;

        /// <summary>
        /// Destroys every row it built, as the product catalog does.
        /// </summary>
        public void Initialize()
        {
            foreach (var item in this.ProductList.ListItem)
            {
                Destroy(item.Item.gameObject);
            }
            this.ProductList.RemoveAll();
        }
    }
}
