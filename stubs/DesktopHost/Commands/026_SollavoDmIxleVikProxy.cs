// DesktopHost commands for 026_SollavoDmIxleVikProxy: the product registry through the proxy,
// which loads IxleVik.dll from the path GetIxleVikModulePath chooses (falling back to its
// referenced copy), as the desktop program does.
using System;
using Sollavo.Dm.IxleVikProxy;

namespace DesktopHost
{
    public static class IxleVikProxyCommands
    {
        static ProductManager Manager()
        {
            return new ProductManager(ProductManager.GetIxleVikModulePath(AppDomain.CurrentDomain.BaseDirectory));
        }

        /// <summary>ProxyProducts [filter]</summary>
        public static int ProxyProducts(string[] args)
        {
            ProductCollection products = Manager().FindAllAppInstallations(args.Length > 0 ? args[0] : "");
            for (Product product = products.FirstProduct(); product != null; product = products.NextProduct())
                Print(product);
            return 0;
        }

        /// <summary>ProxyProductMenu: GetMenuList through the proxy</summary>
        public static int ProxyProductMenu(string[] args)
        {
            ProductCollection products = Manager().GetMenuList();
            for (Product product = products.FirstProduct(); product != null; product = products.NextProduct())
                Print(product);
            return 0;
        }

        /// <summary>ProxyProductFind app installRoot</summary>
        public static int ProxyProductFind(string[] args)
        {
            Product product = Manager().FindInstallation(args[0], args[1]);
            if (product == null)
                Console.WriteLine("not found");
            else
                Print(product);
            return product == null ? 1 : 0;
        }

        /// <summary>ProxyProductWrite app installRoot [name=value ...]</summary>
        public static int ProxyProductWrite(string[] args)
        {
            ProductManager manager = Manager();
            Product product = manager.CreateProduct(args[0], false);
            product.SetAttribute("InstallRoot", args[1]);
            for (int i = 2; i < args.Length; i++)
                product.SetAttribute(args[i].Split('=')[0], args[i].Substring(args[i].IndexOf('=') + 1));
            Console.WriteLine("WriteProduct: " + manager.WriteProduct(product));
            Print(manager.FindInstallation(args[0], args[1]));
            return 0;
        }

        /// <summary>ProxyProductRemove app installRoot</summary>
        public static int ProxyProductRemove(string[] args)
        {
            ProductManager manager = Manager();
            Product product = manager.FindInstallation(args[0], args[1]);
            if (product == null)
            {
                Console.WriteLine("not found");
                return 1;
            }
            Console.WriteLine("Remove: " + manager.Remove(product));
            return 0;
        }

        static void Print(Product product)
        {
            Console.WriteLine(product.GetAttribute("AppName"));
            for (int i = 0; product.AttributeName(i) != ""; i++)
                Console.WriteLine("  " + product.AttributeName(i) + " = " + product.AttributeValue(i));
        }
    }
}
