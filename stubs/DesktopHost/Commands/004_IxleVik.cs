// DesktopHost commands for 004_IxleVik: the product registry, through IxleVik.ProductManager as
// the desktop program creates it.
using System;
using IxleVik;

namespace DesktopHost
{
    public static class IxleVikCommands
    {
        /// <summary>Products [filter]: FindAllAppInstallations("App1;App2"), or every record for "".</summary>
        public static int Products(string[] args)
        {
            ProductCollection products = new ProductManager().FindAllAppInstallations(args.Length > 0 ? args[0] : "");
            Console.WriteLine(products.Count() + " product(s)");
            for (Product product = products.FirstProduct(); product != null; product = products.NextProduct())
                Print(product);
            return 0;
        }

        /// <summary>ProductMenu: GetMenuList, the newest install of each app that has a MenuName.</summary>
        public static int ProductMenu(string[] args)
        {
            IProductManager manager = new ProductManager();
            ProductCollection products = manager.GetMenuList();
            Console.WriteLine(products.Count() + " menu product(s)");
            for (Product product = products.FirstProduct(); product != null; product = products.NextProduct())
                Print(product);
            return 0;
        }

        /// <summary>ProductFind app installRoot: FindInstallation.</summary>
        public static int ProductFind(string[] args)
        {
            Product product = new ProductManager().FindInstallation(args[0], args[1]);
            if (product == null)
                Console.WriteLine("not found");
            else
                Print(product);
            return product == null ? 1 : 0;
        }

        /// <summary>ProductWrite app installRoot [name=value ...]: CreateProduct, SetAttribute, WriteProduct.</summary>
        public static int ProductWrite(string[] args)
        {
            ProductManager manager = new ProductManager();
            Product product = manager.CreateProduct(args[0], false);
            product.SetAttribute("InstallRoot", args[1]);
            for (int i = 2; i < args.Length; i++)
                product.SetAttribute(args[i].Split('=')[0], args[i].Substring(args[i].IndexOf('=') + 1));
            Console.WriteLine("WriteProduct: " + manager.WriteProduct(product));
            Print(manager.FindInstallation(args[0], args[1]));
            return 0;
        }

        /// <summary>ProductRemove app installRoot: FindInstallation, then Remove.</summary>
        public static int ProductRemove(string[] args)
        {
            ProductManager manager = new ProductManager();
            Product product = manager.FindInstallation(args[0], args[1]);
            if (product == null)
            {
                Console.WriteLine("not found");
                return 1;
            }
            Console.WriteLine("Remove: " + manager.Remove(product) + "; " + manager.RegistrationCount() + " registration(s) left");
            return 0;
        }

        static void Print(Product product)
        {
            Console.WriteLine(product.GetAttribute("AppName") + " (" + product.FilePath + ")");
            for (int i = 0; i < product.Count(); i++)
                Console.WriteLine("  " + product.AttributeName(i) + " = " + product.AttributeValue(i));
        }
    }
}
