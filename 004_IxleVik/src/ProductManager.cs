using System;
using System.Collections;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace IxleVik
{
	/// <summary>
	/// IxleVik.ProductManager
	///
	/// Manages the product registrations stored as appinfo files
	/// </summary>
	[Guid("6C92F94E-9CCD-11DE-A8A6-B41056D89593")]
	[ComVisible(true)]
	[Serializable()]
	public class ProductManager : IProductManager
	{

		/// <summary>
		/// Keyed by full appinfo file path, so one record per file; SortedList keeps them in path
		/// order for index walks.
		/// </summary>
		private SortedList					moCollection;

		public ProductManager()
		{
			moCollection = new SortedList();
			// All-users directory is read first; a file path already present is skipped, so each
			// file is loaded once.
			this.ReadProductInformation(ConfigurationDirectory(true));
			this.ReadProductInformation(ConfigurationDirectory(false));

		}

		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetLongPathName", CharSet = CharSet.Auto)]
		public static extern int GetLongPathName(
			[MarshalAs(UnmanagedType.LPTStr)]
			string path,
			[MarshalAs(UnmanagedType.LPTStr)]
			StringBuilder longPath,
			int longPathLength
		);

		/// <summary>
		/// Returns a collection of products based on the application name filter
		/// </summary>
		/// <param name="sAppNameFilter">
		/// Delimited string of application names, empty for all
		/// </param>
		/// <returns></returns>
		public ProductCollection FindAllAppInstallations(string sAppNameFilter)
		{
			ProductCollection oColl;
			int	i;
			Product oProduct;
			string[] oFilter=null;

			// An empty filter returns every record; a null filter throws on Split.
			if(sAppNameFilter != "")
				oFilter = sAppNameFilter.Split(';');

			oColl = new ProductCollection();
			for(i=0;i<moCollection.Count;i++)
			{
				oProduct = (Product)moCollection.GetByIndex(i);
				
				if(sAppNameFilter != "")
				{
					// A name listed twice in the filter adds the same product twice, since each
					// matching item adds it.
					foreach(string filterItem in oFilter)
					{
						if(oProduct.AppName == filterItem)
						{
							oColl.AddProduct(oProduct);
						}
					}
				}
				else
					oColl.AddProduct(oProduct);
			}
			return(oColl);
		}

		/// <summary>
		/// Find a single product installation
		/// </summary>
		/// <param name="sAppName">App to find</param>
		/// <param name="sRootPath">Path</param>
		/// <returns></returns>
		public Product FindInstallation(string sAppName,string sRootPath)
		{
			foreach(DictionaryEntry oEntry in moCollection)
			{
				Product prod = (Product)(oEntry.Value);
				bool bAppNameEqual = string.Compare(sAppName,prod.AppName) == 0;
				// Long path expansion lets a short 8.3 root path match the stored InstallRoot; the
				// result does not depend on the product, so it is the same on every pass.
				StringBuilder s = new StringBuilder(255);
				// When the call fails, the given path is kept, as SetAttribute keeps it for the stored
				// InstallRoot. A longer result gets a buffer of the size the call reports.
				int iLen = GetLongPathName(sRootPath,s,s.Capacity);
				if (iLen >= s.Capacity)
				{
					s = new StringBuilder(iLen);
					iLen = GetLongPathName(sRootPath,s,s.Capacity);
				}
				string sRoot = (iLen > 0 && iLen < s.Capacity) ? s.ToString() : sRootPath;
				string sPath = prod.GetAttribute("InstallRoot").ToUpper();
				// Comparison ignores case, so "C:\App" and "c:\app" match; the app name comparison
				// is case sensitive.
				bool bPathEqual = string.Compare(sRoot.ToUpper(),sPath.ToUpper())==0;
				if (bAppNameEqual && bPathEqual)
				{
					return prod;
				}
			}
			return null;
		}

		/// <summary>
		/// Create by creating and setting the appname
		/// </summary>
		/// <param name="sAppName">Application Name</param>
		/// <param name="bAllUsers">Indicates nominal user scope</param>
		/// <returns>Product on disk (appinfo), add attributes and write</returns>
		public Product CreateProduct(string sAppName,bool bAllUsers)
		{
			Product	oProd;
			string	sPath;

			// ConfigurationDirectory ends in a backslash, so this yields the directory plus the
			// bare app name with no extension.
			sPath = ConfigurationDirectory(bAllUsers) + sAppName;

			oProd = new Product(bAllUsers);
			oProd.AppName = sAppName;
			// The record is not added to the collection here; WriteProduct(Product) adds it once
			// it has an InstallRoot.
			oProd.FilePath = sPath;
			return(oProd);		
		}

		/// <summary>
		/// Count of products that are registered
		/// </summary>
		/// <returns>Integer count</returns>
		public int RegistrationCount()
		{
			return(this.moCollection.Count);
		}

		/// <summary>
		/// Write the product to disk (appinfo).  This may result in the product
		/// being updated or added if otherwise.
		/// </summary>
		/// <param name="oProduct">Product to update or insert</param>
		/// <returns>0</returns>
		public int WriteProduct(Product oProduct)
		{
			Product	oFound;


			// A product without InstallRoot is neither written nor added, yet 0 is still returned.
			if(oProduct.HasAttribute("InstallRoot"))
			{
				oFound = this.FindInstallation(oProduct.AppName, oProduct.GetAttribute("InstallRoot")); 
				if(oFound == null)
				{
					oProduct.WriteProduct();
					// Keyed by FilePath; Add throws if another record already uses that path under
					// a different InstallRoot.
					moCollection.Add(oProduct.FilePath, oProduct);
				}
				else
				{
					// An existing install keeps its own file path and takes the new attributes.
					oFound.Update(oProduct);
					oFound.WriteProduct();
				}
			}
			return(0);
		}


		/// <summary>
		/// This function reads product information for a directory.
		/// </summary>
		/// <param name="sourceDir">Directory to process file from</param>
		private void ReadProductInformation(string sourceDir)
		{
			string[]			files;
			Product				prod;								// add product from parse

			if (Directory.Exists(sourceDir))
			{

				files = Directory.GetFiles(sourceDir,"*.appinfo");

				foreach (string filename in files)
				{
					if (!moCollection.ContainsKey(filename)) // if it is in our collection already then skip
					{
						// A file counts as all-users only when its parent directory equals the
						// common directory, compared as exact strings.
						prod = new Product(Directory.GetParent(filename).FullName + @"\" == ConfigurationDirectory(true));
						prod.FilePath = filename;
						prod.ReadProduct(""); 
						moCollection.Add(filename, prod);
					}  // don't put it in again
				}
			}
		}

		/// <summary>
		/// Remove specific product
		/// </summary>
		/// <param name="prod"></param>
		/// <returns></returns>
		public int Remove(Product prod)
		{
			try
			{
				// Only records held in the collection are deleted from disk; an unknown product
				// returns 0 and nothing is touched.
				if(moCollection.ContainsKey(prod.FilePath))
				{
					moCollection.Remove(prod.FilePath);
					// The entry is removed from the collection before the file; if Delete throws,
					// the record is gone from memory but the file stays, and -1 is returned.
					File.Delete(prod.FilePath);
				}
				return(0);
			}
			catch(System.Exception)
			{
				return(-1);
			}
		}

		/// <summary>
		/// Get menu list returns a collection that can be used to create a plugin / add-in menu
		/// All appinfo's are iterated and added if they have 'MenuName' attribute.  If more than 
		/// one application is registered under the same name-- we want the newer version. (as 
		/// indicated by the 'year' attribute.)
		/// 
		/// Example:
		/// user/machine = uses combined list app=Connect v=2009,2010
		/// user/machine = uses combined list app=Accounting v=2009
		/// result = a menu list with connect=2010,Accounting=2009
		/// </summary>
		/// <returns></returns>
		public ProductCollection GetMenuList()
		{
			ProductCollection	prodColl = new ProductCollection();										// return collection
			// Holds one product per AppName; null on any failure, which makes the foreach below
			// throw.
			SortedList			latestProdList = GetLatestInstallations();								// get latest installs so it is compressed

			foreach (DictionaryEntry entry in latestProdList)											// walk sorted list
			{
				Product	prod = (Product)entry.Value;													// cast and check entry
				// MenuName is checked only on the newest record per app, so an older year carrying
				// MenuName is dropped when the newest lacks it.
				if(prod.HasAttribute("MenuName"))														// only add menu items
				{
					prodColl.AddProduct(prod);															// add to return collection
				}
			}

			return prodColl;																			// return menu collection
		}

		/// <summary>
		/// Key is the application name, value is the product object.  We take the latest
		/// install by replacing a product with the same key if the year attribute is larger
		/// (i.e. newer) than the existing version
		/// </summary>
		/// <returns></returns>
		private SortedList GetLatestInstallations()
		{
			try
			{
				SortedList	consolidatedSortedCollection = new SortedList();							// return collection

				foreach (DictionaryEntry oEntry in this.moCollection)
				{
					Product	prod = (Product)(oEntry.Value);												// cast and check entry
					AddProductToSortedList(consolidatedSortedCollection, prod);							// add to return collection
				}
				return(consolidatedSortedCollection);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Add product to sorted list based on its app name and add year
		/// </summary>
		/// <param name="oList"></param>
		/// <param name="oProduct"></param>
		private void AddProductToSortedList(SortedList oList, Product oProduct)
		{
			Product	oExist;
			// AppName is the key, so apps with the same name from user and all-users directories
			// compete for one slot.
			if (!oList.ContainsKey(oProduct.AppName))
			{
				oList.Add(oProduct.AppName,oProduct);
			}
			else
			{
				oExist = (Product)oList[oProduct.AppName];

				if (oExist.HasAttribute("year") && oProduct.HasAttribute("year"))
				{
					// Years compare as strings, so "2010" beats "2009", but "999" beats "2010";
					// equal years keep the first record seen.
					if (oExist.GetAttribute("year").CompareTo(oProduct.GetAttribute("year"))<0)
					{
						oList.Remove(oProduct.AppName);
						oList.Add(oProduct.AppName,oProduct);
					}
				}
				else if(oProduct.HasAttribute("year"))
				{
					// The existing record has no year, so the new one replaces it.
					oList.Remove(oProduct.AppName);
					oList.Add(oProduct.AppName,oProduct);
				}
			}
		}


		/// <summary>
		/// Utility function to get a well-known path for appinfo files
		/// </summary>
		/// <param name="bAllUsers">All user share or only logged in user</param>
		/// <returns></returns>
		static internal string ConfigurationDirectory(bool bAllUsers)
		{
			// Both paths end in a backslash so callers can append a file name directly.
			string	sConfigDir	= Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)+@"\Wolters Dalnovik\Registration\";
			string	sCommonDir	= Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)+@"\Wolters Dalnovik\Registration\";

			return bAllUsers?sCommonDir:sConfigDir;
		}
	}
}
