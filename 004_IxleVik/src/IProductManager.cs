using System;
using Microsoft.Win32;

namespace IxleVik
{
	/// <summary>
	/// Summary description for IProductManager.
	/// </summary>
	[System.Runtime.InteropServices.Guid("A8DDD7E0-3F23-4c45-8E61-027EA897A69E")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public interface IProductManager
	{
		/// <summary>
		/// Create a product based upon a name and whether it applies regardless of user
		/// </summary>
		/// <param name="sAppName">Application name as string for product information</param>
		/// <param name="bAllUsers">If true the product applies to regardless of usr</param>
		/// <returns>New product</returns>
		Product CreateProduct(string sAppName,bool bAllUsers);

		/// <summary>
		/// Get list of installed products based upon the application, ultimately by
		/// doing filtered comparison on the app="" name in the Products\*.appinfo files
		/// </summary>
		/// <param name="sAppNameFilter">Delimited list of application
		/// names e.g. FormulaOne;FormulaOneContent</param>
		/// <returns></returns>
		ProductCollection FindAllAppInstallations(string sAppNameFilter);

		/// <summary>
		/// This returns the latest version of each product that is registered (per computer)
		/// </summary>
		/// <returns>Collection of products</returns>
		ProductCollection GetMenuList();

		/// <summary>
		/// Find a specific installation given a name and root path of the installation
		/// </summary>
		/// <param name="sAppName">Application name</param>
		/// <param name="sRootPath">Root path as string</param>
		/// <returns>Product representitive of the combined app / path</returns>
		Product FindInstallation(string sAppName,string sRootPath);

		/// <summary>
		/// Remove a product from disk
		/// </summary>
		/// <param name="prod">Product to remove</param>
		/// <returns>0 for OK, other for any disk exceptions</returns>
		int Remove(Product prod);

		/// <summary>
		/// Returns a count of all the products registered
		/// </summary>
		/// <returns></returns>
		int RegistrationCount();

		/// <summary>
		/// Write product to disk (appinfo files)
		/// </summary>
		/// <param name="oProduct"></param>
		/// <returns></returns>
		int WriteProduct(Product oProduct);
	}
}
