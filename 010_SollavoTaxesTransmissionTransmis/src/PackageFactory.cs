/*
 * Creates TransmissionPackage objects for COM callers, either from an IPackageParams object or
 * from explicit values; both paths end in the same three-argument constructor call.
 */
using System.Runtime.InteropServices;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("162E78D6-B4BF-471e-96AF-952E7F346F93")]
	public class PackageFactory
	{
		public TransmissionPackage CreatePackage(IPackageParams packageParam)
		{
			// Turns ProductId into a Product with Product.ParseId before delegating, so both
			// overloads build the package the same way.
			return CreatePackage(packageParam.XmitClientId, Product.ParseId(packageParam.ProductId), packageParam.ProductVersion);
		}
		public TransmissionPackage CreatePackage(string xmitClientId, Product product, string productVersion)
		{
			return new TransmissionPackage(xmitClientId, product, productVersion);
		}
	}
}
