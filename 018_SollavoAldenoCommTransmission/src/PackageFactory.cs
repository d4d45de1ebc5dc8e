/*
 * Builds TransmissionPackage objects either from an explicit client id, product and version, or
 * from an IPackageParams whose numeric product id is turned into a Product first.
 */
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;

namespace Sollavo.Aldeno.Comm.Transmission
{
    #region Package Factory

    /// <summary>
    /// Class to help with creating a package not fully formed. 
    /// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("162E78D6-B4BF-471e-96AF-952E7F346F93")]
	public class PackageFactory
    {
        public TransmissionPackage CreatePackage(IPackageParams packageParam)
        {
            // Product.ParseId maps the params' product id to a Product before the call goes to the
            // other overload.
            return CreatePackage(packageParam.XmitClientId, Product.ParseId(packageParam.ProductId), packageParam.ProductVersion);
        }

		public TransmissionPackage CreatePackage(string xmitClientId, Product product, string productVersion)
		{
			return new TransmissionPackage(xmitClientId, product, productVersion);
		}
	}
    #endregion
}
