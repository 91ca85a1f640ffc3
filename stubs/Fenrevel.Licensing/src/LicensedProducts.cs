// Stand-in for the maker's licensing library (Fenrevel.Licensing): the products, their
// features and the product properties the application names.
using System.Collections.Generic;

namespace Fenrevel.Licensing
{
    public enum LicensedProducts
    {
        IntelliViewLink
    }

    public enum IntelliViewLinkFeatures
    {
        PanelConnections
    }

    public enum RennoVexFeatures
    {
    }

    public sealed class LicensedProductProperties
    {
        private static readonly Dictionary<LicensedProducts, LicensedProductProperties> _properties = new Dictionary<LicensedProducts, LicensedProductProperties>
        {
            [LicensedProducts.IntelliViewLink] = new LicensedProductProperties("IntelliView Link")
        };

        private LicensedProductProperties(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Null for a product with no properties entry.
        /// </summary>
        public static LicensedProductProperties Get(LicensedProducts product) =>
            _properties.TryGetValue(product, out var properties) ? properties : null;
    }

    public enum Skus
    {
    }

    public sealed class SkuProperties
    {
        /// <summary>
        /// This stand-in knows no SKU, so none enforces a subscription.
        /// </summary>
        public bool IsSubscriptionEnforced { get; }

        public static SkuProperties Get(Skus sku) => new SkuProperties();
    }
}
