/*
 * Read-only access to the store products in the config, the whole list or a product's type by id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.game.model.shared.store;

namespace Assets.game.logic.storeRepo
{
    public class StoreRepo
    {
        public IEnumerable<StoreProductDef> products { get { return m_def.products; } }

        private readonly StoreDef m_def;

        public StoreRepo(StoreDef def)
        {
            m_def = def;
        }

        /// <summary>
        /// Null for a product the store config does not list.
        /// </summary>
        public string GetProductType(string productId)
        {
            // The list is scanned on each call; if ids repeat, the first product wins.
            var product = m_def.products.FirstOrDefault(p => p.id == productId);
            return product != null ? product.type : null;
        }
    }
}
