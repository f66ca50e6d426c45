/*
 * Implemented by the product-version plug-in (FENDEVO.ProductVersion.ProductInfo) that
 * TORBELORContext loads from FileInfo.
 */
using System.Collections.Generic;

namespace TORBELOR.Common
{
    public interface IProductInfo
    {
        string ProductVer { get; }

        List<string> ProductUpdateFiles { get; }
    }
}
