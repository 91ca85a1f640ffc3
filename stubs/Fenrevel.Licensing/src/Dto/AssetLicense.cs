// Stand-in for the maker's licensing library (Fenrevel.Licensing.Dto): a licence the server
// offers to a signed-in account.
using System;

namespace Fenrevel.Licensing.Dto
{
    public sealed class AssetLicense
    {
        public Guid LicenseId { get; set; }
        public int SkuId { get; set; }
        public string SkuName { get; set; }
        public string MaxVersion { get; set; }
        public string AssetId { get; set; }
        public bool Subscriber { get; set; }
    }
}
