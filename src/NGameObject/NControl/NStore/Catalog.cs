using System.Collections.Generic;

namespace NGameObject.NControl.NStore
{
    /// <summary>
    /// The store's catalog pages, one per CatalogType and in that order. FakeUI has no page: its
    /// tabs open another window.
    /// </summary>
    public class Catalog : UnityEngine.MonoBehaviour
    {
        public enum CatalogType
        {
            MainBanner,
            Product,
            Preview,
            MapMove,
            FakeUI,
        }

        public List<NCatalog.ICatalog> CatalogList;

        public NCatalog.ICatalog GetCatalog(CatalogType type)
        {
            return CatalogList[(int)type];
        }

        public void CatalogActive(CatalogType type, bool active)
        {
            GetCatalog(type).gameObject.SetActive(active);
        }
    }
}
