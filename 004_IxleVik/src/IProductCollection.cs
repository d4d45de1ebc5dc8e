/*
 * Declares a COM-visible product list contract, walked with a cursor through FirstProduct then
 * NextProduct, or read by index.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace IxleVik
{
	/// <summary>
	/// IxleVik.IProductCollection
	/// 
	/// Return Collection
	/// </summary>
	[Guid("BECD9315-913B-49fb-B15B-3554C29AAA1A"), ComVisible(true)]
	public interface IProductCollection
	{
		Product FirstProduct();

		Product NextProduct();

		int Count();

		Product GetProduct(int iIndex);

		void AddProduct(Product prod);

	}
}
