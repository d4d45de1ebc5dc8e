/*
 * Wraps an IxleVik product manager, its products and product collections, taken either from a DLL
 * at a chosen path or from the referenced assembly, and forwards every operation by method name
 * through reflection. GetIxleVikModulePath picks that DLL path, first copying a newer
 * startup-folder copy over the shared one, and its result is meant for the ProductManager
 * constructor, which creates the underlying manager once. Manager and collection calls return
 * results wrapped in Product or ProductCollection. Those wrappers hand their underlying object
 * back through OriginalProduct when passed into AddProduct, WriteProduct or Remove. A null
 * underlying object is logged to Trace and answered with null, an empty string, false or -1
 * instead of a call.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace Sollavo.Dm.IxleVikProxy
{
    /// <summary>
    /// Wraps a collection object from whichever IxleVik assembly was loaded. Every call is made
    /// by name through reflection, so the same code works against the dynamically loaded copy and
    /// the referenced copy.
    /// </summary>
    public class ProductCollection
    {
        /// <summary>
        /// Underlying collection object, typed only as object. When it is null, each method logs
        /// and returns a neutral value rather than calling through.
        /// </summary>
        private object _productCollection;
        public ProductCollection(object productCollection)
        {
            _productCollection = productCollection;
        }
        public void AddProduct(Product product)
        {
            if (_productCollection != null)
            {
                // The lookup is by name alone, so more than one AddProduct overload on the wrapped
                // type makes GetMethod throw AmbiguousMatchException. A null product throws on
                // OriginalProduct before any call is made.
                MethodInfo mi = _productCollection.GetType().GetMethod("AddProduct");
                mi.Invoke(_productCollection, new object[] { product.OriginalProduct });
            }
            else
            {
                Trace.WriteLine("ProductCollection - AddProduct: _productCollection is null!");
            }
        }
        public Product FirstProduct()
        {
            if (_productCollection != null)
            {
                // Asks explicitly for the parameterless overload, so a FirstProduct overload that
                // takes arguments does not make the lookup ambiguous.
                MethodInfo mi = _productCollection.GetType().GetMethod("FirstProduct", System.Type.EmptyTypes);
                object p = mi.Invoke(_productCollection, null);
                Trace.WriteLine("ProductCollection - FirstProduct: product is null: " + (p == null).ToString());
                // A null from the wrapped call comes back as null, not as a Product wrapper around
                // null.
                return p == null ? null : new Product(p);
            }
            else
            {
                Trace.WriteLine("ProductCollection - FirstProduct: _productCollection is null!");
                return null;
            }
        }
        public Product GetProduct(int index)
        {
            if (_productCollection != null)
            {
                MethodInfo mi = _productCollection.GetType().GetMethod("GetProduct");
                // The index is boxed into the argument array. No range check is done here, so any
                // bounds handling is left to the wrapped GetProduct.
                object p = mi.Invoke(_productCollection, new object[] { index });
                return p == null ? null : new Product(p);
            }
            else
            {
                Trace.WriteLine("ProductCollection - GetProduct: _productCollection is null!");
                return null;
            }
        }
        public Product NextProduct()
        {
            if (_productCollection != null)
            {
                MethodInfo mi = _productCollection.GetType().GetMethod("NextProduct");
                object p = mi.Invoke(_productCollection, null);
                return p == null ? null : new Product(p);
            }
            else
            {
                Trace.WriteLine("ProductCollection - NextProduct: _productCollection is null!");
                return null;
            }
        }
    }

    public class Product
    {
        /// <summary>
        /// Underlying product object from whichever IxleVik assembly produced it.
        /// </summary>
        private object _product;
        /// <summary>
        /// Lets the other wrappers pass the raw object back into reflected calls. The reflected
        /// parameter types belong to the manager's loaded assembly, so a Product should come from
        /// that same manager.
        /// </summary>
        internal object OriginalProduct
        {
            get
            {
                return _product;
            }
        }

        public Product(object product)
        {
            _product = product;
        }
        public string GetAttribute(string attribute)
        {
            if (_product != null)
            {
                MethodInfo mi = _product.GetType().GetMethod("GetAttribute");
                object attr = mi.Invoke(_product, new object[] { attribute });
                // A null attribute from the wrapped object becomes an empty string, so this method
                // returns the same result for a null value and an empty one.
                return attr == null ? "" : attr.ToString();
            }
            else
            {
                Trace.WriteLine("Product - GetAttribute: _product is null!");
                return "";
            }
        }
        public string AttributeName(int index)
        {
            if (_product != null)
            {
                MethodInfo mi = _product.GetType().GetMethod("AttributeName");
                object attr = mi.Invoke(_product, new object[] { index });
                return attr == null ? "" : attr.ToString();
            }
            else
            {
                Trace.WriteLine("Product - AttributeName: _product is null!");
                return "";
            }
        }
        public string AttributeValue(int index)
        {
            if (_product != null)
            {
                MethodInfo mi = _product.GetType().GetMethod("AttributeValue");
                object attr = mi.Invoke(_product, new object[] { index });
                return attr == null ? "" : attr.ToString();
            }
            else
            {
                Trace.WriteLine("Product - AttributeValue: _product is null!");
                return "";
            }
        }
        public void SetAttribute(string attributeName, string value)
        {
            if (_product != null)
            {
                MethodInfo mi = _product.GetType().GetMethod("SetAttribute");
                mi.Invoke(_product, new object[] { attributeName, value });
            }
            else
            {
                Trace.WriteLine("Product - SetAttribute: _product is null!");
            }
        }
        public bool HasAttribute(string attributeName)
        {
            if (_product != null)
            {
                MethodInfo mi = _product.GetType().GetMethod("HasAttribute");
                object attrFound = mi.Invoke(_product, new object[] { attributeName });
                // Anything other than a boxed bool, including null, counts as false. The result is
                // true only when the wrapped call returns true.
                return (attrFound == null || !(attrFound is bool)) ? false : (bool)attrFound;
            }
            else
            {
                Trace.WriteLine("Product - HasAttribute: _product is null!");
                return false;
            }
        }
    }

    public class ProductManager
    {
        private object _productManager;
        /// <summary>
        /// Assigned before the load attempt, so it keeps the given path even when loading fails and
        /// the referenced type is used. It stays null when the path is empty.
        /// </summary>
        private string _assemblyPath;

        /// <summary>
        /// An empty or null path, or any failure to load the assembly or create the type, falls
        /// back to the statically referenced IxleVik.ProductManager. So _productManager is never
        /// null after construction unless CreateInstance returns null.
        /// </summary>
        public ProductManager(string assemblyPath)
        {
            bool useRef = false;
            if (!string.IsNullOrEmpty(assemblyPath))
            {
                try
                {
                    _assemblyPath = assemblyPath;
                    // UnsafeLoadFrom loads from a file path and skips the extra checks that
                    // LoadFrom applies to assemblies from remote locations.
                    Assembly assembly = Assembly.UnsafeLoadFrom(_assemblyPath);
                    // The type is looked up case-insensitively and without throwing when it is
                    // missing. A null type then makes CreateInstance throw, which lands in the
                    // catch and triggers the fallback.
                    Type objType = assembly.GetType("IxleVik.ProductManager", false, true);
                    _productManager = Activator.CreateInstance(objType);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                    useRef = true;
                }
            }
            else
            {
                useRef = true;
            }
            if (useRef)
            {
                // The referenced type is created outside any try block, so a failure to construct
                // it propagates to the caller.
                _productManager = new IxleVik.ProductManager();
            }
        }

        public int WriteProduct(Product product)
        {
            if (_productManager != null)
            {
                // The overload is chosen by the exact runtime type of the wrapped product, so
                // several WriteProduct overloads do not make the lookup ambiguous.
                MethodInfo mi = _productManager.GetType().GetMethod("WriteProduct", new Type[] { product.OriginalProduct.GetType() });
                object ret = mi.Invoke(_productManager, new object[] { product.OriginalProduct });
                // Null or a non-int result maps to -1, the same value returned when no manager
                // exists.
                return (ret == null || !(ret is int)) ? -1 : (int)ret;
            }
            else
            {
                Trace.WriteLine("ProductManager - WriteProduct: _productManager is null!");
                return -1;
            }
        }

        public Product CreateProduct(string appName, bool allUsers)
        {
            if (_productManager != null)
            {
                MethodInfo mi = _productManager.GetType().GetMethod("CreateProduct");
                object p = mi.Invoke(_productManager, new object[] { appName, allUsers });
                return p == null ? null : new Product(p);
            }
            else
            {
                Trace.WriteLine("ProductManager - CreateProduct: _productManager is null!");
                return null;
            }
        }


        public ProductCollection FindAllAppInstallations(string appNameFilter)
        {
            if (_productManager != null)
            {
                MethodInfo mi = _productManager.GetType().GetMethod("FindAllAppInstallations");
                object p = mi.Invoke(_productManager, new object[] { appNameFilter });
                return p == null ? null : new ProductCollection(p);
            }
            else
            {
                Trace.WriteLine("ProductManager - FindAllAppInstallations: _productManager is null!");
                return null;
            }
        }

        public Product FindInstallation(string appName, string installRoot)
        {
            if (_productManager != null)
            {
                MethodInfo mi = _productManager.GetType().GetMethod("FindInstallation");
                object p = mi.Invoke(_productManager, new object[] { appName, installRoot });
                return p == null ? null : new Product(p);
            }
            else
            {
                Trace.WriteLine("ProductManager - FindInstallation: _productManager is null!");
                return null;
            }
        }

        public int Remove(Product product)
        {
            if (_productManager != null)
            {
                // The wrapped Remove must have a single overload, because the lookup is by name
                // alone. A non-int or null result becomes -1.
                MethodInfo mi = _productManager.GetType().GetMethod("Remove");
                object ret = mi.Invoke(_productManager, new object[] { product.OriginalProduct });
                return (ret == null || !(ret is int)) ? -1 : (int)ret;
            }
            else
            {
                Trace.WriteLine("ProductManager - FindInstallation: _productManager is null!");
                return -1;
            }
        }

        public ProductCollection GetMenuList()
        {
            if (_productManager != null)
            {
                MethodInfo mi = _productManager.GetType().GetMethod("GetMenuList");
                // Passing null as the argument array invokes a parameterless method, and a null
                // collection is returned as null.
                object p = mi.Invoke(_productManager, null);
                return p == null ? null : new ProductCollection(p);
            }
            else
            {
                Trace.WriteLine("ProductManager - GetMenuList: _productManager is null!");
                return null;
            }
        }
    
        /// <summary>
        /// Chooses which IxleVik.dll to load: the shared copy under Common Program Files,
        /// refreshed from the startup folder when the local copy is newer. Returns the local path
        /// when the shared copy cannot be written, and null when neither file exists. A null result
        /// makes the ProductManager constructor use the referenced type.
        /// </summary>
        public static string GetIxleVikModulePath(string startupPath)
        {
            // The shared copy lives in a fixed subfolder of Common Program Files, and the local
            // copy sits in the startup folder.
            string internetInstalledPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"CCHSFS\Non-Annual\IxleVik.dll");
            string localPath = Path.Combine(startupPath, "IxleVik.dll");

            if (File.Exists(internetInstalledPath))
            {
                if (File.Exists(localPath))
                {
                    System.Diagnostics.FileVersionInfo localVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(localPath);
                    System.Diagnostics.FileVersionInfo internetInstalledVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(internetInstalledPath);
                    System.Diagnostics.Debug.WriteLine("GetIxleVikModulePath - Source IxleVik file version: " + localVersionInfo.FileVersion);
                    System.Diagnostics.Debug.WriteLine("GetIxleVikModulePath - Source IxleVik product version: " + localVersionInfo.ProductVersion);
                    System.Diagnostics.Debug.WriteLine("GetIxleVikModulePath - Dest IxleVik file version: " + internetInstalledVersionInfo.FileVersion);
                    System.Diagnostics.Debug.WriteLine("GetIxleVikModulePath - Dest IxleVik product version: " + internetInstalledVersionInfo.ProductVersion);
                    if ((localVersionInfo.ProductMajorPart > internetInstalledVersionInfo.ProductMajorPart)
                        || (localVersionInfo.ProductMajorPart == internetInstalledVersionInfo.ProductMajorPart && localVersionInfo.ProductMinorPart > internetInstalledVersionInfo.ProductMinorPart)
                        || (localVersionInfo.ProductMajorPart == internetInstalledVersionInfo.ProductMajorPart && localVersionInfo.ProductMinorPart == internetInstalledVersionInfo.ProductMinorPart && localVersionInfo.ProductBuildPart > internetInstalledVersionInfo.ProductBuildPart)
                        || (localVersionInfo.ProductMajorPart == internetInstalledVersionInfo.ProductMajorPart && localVersionInfo.ProductMinorPart == internetInstalledVersionInfo.ProductMinorPart && localVersionInfo.ProductBuildPart == internetInstalledVersionInfo.ProductBuildPart && localVersionInfo.ProductPrivatePart > internetInstalledVersionInfo.ProductPrivatePart))
                    {
                        try
                        {
                            // Need to update IxleVik.
                            System.Diagnostics.Debug.WriteLine("GetIxleVikModulePath - before updating IxleVik.dll component.");
                            System.IO.FileInfo fi = new System.IO.FileInfo(internetInstalledPath);
                            // Clears attributes such as read-only on the existing shared file so
                            // that the overwriting File.Copy can replace it.
                            fi.Attributes = System.IO.FileAttributes.Normal;
                            System.IO.File.Copy(localPath,internetInstalledPath,true);
                            fi = new System.IO.FileInfo(internetInstalledPath);
                            // A fresh FileInfo is needed after the copy, and the attributes are
                            // reset to Normal again whatever the copy left on the file.
                            fi.Attributes = System.IO.FileAttributes.Normal;
                        }
                        catch(Exception ex)
                        {
                            Trace.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                            // Unable to replace the internetInstalledPath component, so will have to use the local path module.
                            return localPath;
                        }
                    }
                }
                // Reached after a successful refresh, and also when the shared copy is as new as
                // or newer than the local one, or when no local copy exists.
                return internetInstalledPath;
            }
            else
            {
                // IxleVik is not installed, so move local copy to this location.
                if (File.Exists(localPath))
                {
                    try
                    {
                        // Creates the missing shared folder. This does nothing if the folder
                        // already exists.
                        Directory.CreateDirectory(Path.GetDirectoryName(internetInstalledPath));
                        // Copies without overwrite, which is correct here because the shared file
                        // was just found to be absent. If the file appears in the meantime, the
                        // copy throws and the local path is used.
                        File.Copy(localPath, internetInstalledPath);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                        // A failed copy, for example from missing write rights on Common Program
                        // Files, falls back to loading the local DLL from the startup folder.
                        return localPath;
                    }
                    return internetInstalledPath;
                }
                else
                {
                    // Can't find IxleVik.dll.
                    return null;
                }
            }
        }
    }
}
