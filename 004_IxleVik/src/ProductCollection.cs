/*
 * Holds products in insertion order and serves them through one shared cursor, which FirstProduct
 * resets and NextProduct advances, or through a bounds-checked index.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace IxleVik
{
	/// <summary>
	/// IxleVik.ProductCollection
	///
	/// Return collection from a call to list installations.
	/// </summary>
	[Guid("B1A0A02C-9CCD-11DE-BFA8-EF1356D89593")]
	[ComVisible(true)]
	[Serializable()]
	public class ProductCollection : IProductCollection
	{
		private ArrayList		moProducts;
		private int			  iCounter;
	
		public ProductCollection()
		{
			moProducts = new ArrayList();
			iCounter = 0;
		}

		public Product FirstProduct()
		{
			this.iCounter = 0;
			if(this.moProducts.Count > this.iCounter)
				return((Product)(this.moProducts)[this.iCounter]);
			else
				return(null);			
		}

		public Product NextProduct()
		{
			// Increments before checking, so without a prior FirstProduct call index 0 is skipped;
			// past the end it keeps returning null.
			this.iCounter++;
			if(this.moProducts.Count > this.iCounter)
				return((Product)(this.moProducts)[this.iCounter]);
			else
				return(null);
		}

		public int Count()
		{
			return(moProducts.Count);
		}

		public Product GetProduct(int iIndex)
		{
			// Any index that is negative or at least Count yields null instead of throwing.
			if(!(iIndex<0||iIndex>=this.moProducts.Count))
				return((Product)(moProducts)[iIndex]);
			else
				return(null);
		}

		public void AddProduct(Product prod)
		{
			moProducts.Add(prod);
		}
	}
}
