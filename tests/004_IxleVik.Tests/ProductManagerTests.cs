/*
 * Exercises ProductManager's product registry, which keeps its registration files in the user's
 * data folder; RegistryFolder redirects that folder for each test. The Write helper creates a
 * product, sets InstallRoot, Year and an optional MenuName, writes it and expects 0 back. Tests
 * then read the products back through new ProductManager instances and count the files on disk.
 * Covered are filtering by a list of app names, lookup by app and install root, removal, rewriting
 * in place, how the menu list is chosen, refusal of an empty InstallRoot, a startup program, and a
 * proxy that loads the assembly by path.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace IxleVik.Tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel. That matters here because each test
    /// changes the process-wide XDG_DATA_HOME variable through RegistryFolder.
    /// </summary>
    [Collection("registry")]
    public class ProductManagerTests
    {
        static void Write(string app, string root, string year, string menuName = null)
        {
            var manager = new ProductManager();
            Product product = manager.CreateProduct(app, false);
            product.SetAttribute("InstallRoot", root);
            product.SetAttribute("Year", year);
            if (menuName != null)
                product.SetAttribute("MenuName", menuName);
            // Every successful write in these tests returns 0.
            Assert.Equal(0, manager.WriteProduct(product));
        }

        [Fact]
        public void WrittenProductIsFoundFilteredAndRemoved()
        {
            using (var folder = new RegistryFolder())
            {
                Write("App1", folder.InstallRoot, "2024");
                Write("App2", folder.InstallRoot, "2023");
                Write("Other", folder.InstallRoot, "2022");

                var manager = new ProductManager();
                // A semicolon-separated list selects App1 and App2 and leaves Other out; the empty
                // string on the next line matches all three.
                Assert.Equal(2, manager.FindAllAppInstallations("App1;App2").Count());
                Assert.Equal(3, manager.FindAllAppInstallations("").Count());
                Product found = manager.FindInstallation("App1", folder.InstallRoot);
                // The attribute was set as "Year" and is read as "year", so attribute names are
                // matched without regard to case.
                Assert.Equal("2024", found.GetAttribute("year"));
                // An app that exists but under a different install root gives null, not the App1
                // record.
                Assert.Null(manager.FindInstallation("App1", Path.Combine(folder.Root, "missing")));

                // After Remove, both a new manager's count and the number of files on disk drop
                // from three to two.
                Assert.Equal(0, manager.Remove(found));
                Assert.Equal(2, new ProductManager().RegistrationCount());
                Assert.Equal(2, folder.Files().Length);
            }
        }

        [Fact]
        public void AnEmptyAttributeKeepsTheNextOneAndALongerAppNameDoesNotStopAWrite()
        {
            using (var folder = new RegistryFolder())
            {
                var manager = new ProductManager();
                Product product = manager.CreateProduct("App1", false);
                product.SetAttribute("InstallRoot", folder.InstallRoot);
                // An empty value in the middle must not stop the Year that follows from being
                // stored.
                product.SetAttribute("Note", "");
                product.SetAttribute("Year", "2024");
                Assert.Equal(0, manager.WriteProduct(product));
                // "App" is a prefix of "App1". Its write must get a file of its own and leave the
                // App1 record readable, hence two files and year 2024 below.
                Write("App", folder.InstallRoot, "2023");

                Assert.Equal("2024", new ProductManager().FindInstallation("App1", folder.InstallRoot).GetAttribute("year"));
                Assert.Equal(2, folder.Files().Length);
            }
        }

        [Fact]
        public void RewritingAnInstallUpdatesItsFileInPlace()
        {
            using (var folder = new RegistryFolder())
            {
                Write("App1", folder.InstallRoot, "2024");
                Write("App1", folder.InstallRoot, "2025");
                // The same app under the same root is written twice but leaves one file, holding
                // the later year.
                Assert.Single(folder.Files());
                Assert.Equal("2025", new ProductManager().FindInstallation("App1", folder.InstallRoot).GetAttribute("year"));
            }
        }

        [Fact]
        public void MenuListLeavesTheRecordWithoutAYearAsItIs()
        {
            using (var folder = new RegistryFolder())
            {
                string older = Directory.CreateDirectory(Path.Combine(folder.Root, "older")).FullName;
                var manager = new ProductManager();
                Product product = manager.CreateProduct("App1", false);
                product.SetAttribute("InstallRoot", older);
                // This App1 record under "older" has no Year and no MenuName.
                Assert.Equal(0, manager.WriteProduct(product));
                Write("App1", folder.InstallRoot, "2024", "First");

                manager = new ProductManager();
                // The menu's first entry is the record with year 2024. The next line shows that
                // building the menu leaves the yearless record still without a year.
                Assert.Equal("2024", manager.GetMenuList().FirstProduct().GetAttribute("year"));
                Assert.False(manager.FindInstallation("App1", older).HasAttribute("year"));
            }
        }

        [Fact]
        public void MenuListHoldsTheNewestInstallOfEachAppWithAMenuName()
        {
            using (var folder = new RegistryFolder())
            {
                string older = Directory.CreateDirectory(Path.Combine(folder.Root, "older")).FullName;
                // Both App1 installs carry MenuName "First" but differ in year; App2 has no
                // MenuName. That leaves one menu entry, the 2024 install.
                Write("App1", older, "2023", "First");
                Write("App1", folder.InstallRoot, "2024", "First");
                Write("App2", folder.InstallRoot, "2024");

                ProductCollection menu = new ProductManager().GetMenuList();
                Assert.Equal(1, menu.Count());
                Assert.Equal("2024", menu.FirstProduct().GetAttribute("year"));
                // The proxy, loaded from this assembly's path, must give the same single entry and
                // then null from NextProduct once it runs out.
                var proxied = new Sollavo.Dm.IxleVikProxy.ProductManager(typeof(ProductManager).Assembly.Location).GetMenuList();
                Assert.Equal(folder.InstallRoot, proxied.FirstProduct().GetAttribute("InstallRoot"));
                Assert.Null(proxied.NextProduct());
            }
        }

        [Fact]
        public void AnInstallRootNotYetCreatedIsKeptAndFound()
        {
            using (var folder = new RegistryFolder())
            {
                string later = Path.Combine(folder.Root, "later");
                // The "later" folder is never created. The path is still stored as given, and the
                // second write replaces the first.
                Write("App1", later, "2024");
                Write("App1", later, "2025");
                Assert.Single(folder.Files());
                Assert.Equal("2025", new ProductManager().FindInstallation("App1", later).GetAttribute("year"));
            }
        }

        [Fact]
        public void ProductsWithoutInstallRootAreRefused()
        {
            using (var folder = new RegistryFolder())
            {
                var manager = new ProductManager();
                Product product = manager.CreateProduct("App1", false);
                // Setting an empty InstallRoot throws. The write that follows still returns 0 but
                // creates no file.
                Assert.Throws<Exception>(() => product.SetAttribute("InstallRoot", ""));
                Assert.Equal(0, manager.WriteProduct(product));
                Assert.Empty(folder.Files());
            }
        }

        [Fact]
        public void StartupWritesJoeTestOnceAProductIsRegistered()
        {
            using (var folder = new RegistryFolder())
            {
                // Main is found by reflection and invoked as a static method with no arguments,
                // hence the null target and null argument array.
                MethodInfo main = Assembly.Load("IxleVik.Startup").GetType("IxleVik.Startup").GetMethod("Main");
                main.Invoke(null, null);
                // While no product is registered, Main writes nothing.
                Assert.Empty(folder.Files());

                Write("App1", folder.InstallRoot, "2024");
                main.Invoke(null, null);
                // Once a product exists, Main registers a JoeTest product whose shoesize attribute
                // reads back as "15".
                Assert.Equal(1, new ProductManager().FindAllAppInstallations("JoeTest").Count());
                Assert.Equal("15", new ProductManager().FindAllAppInstallations("JoeTest").FirstProduct().GetAttribute("shoesize"));
            }
        }

        [Fact]
        public void ProxyLoadsTheRegistryByPathOrFallsBack()
        {
            using (var folder = new RegistryFolder())
            {
                string dll = typeof(ProductManager).Assembly.Location;
                // The real assembly, a dll that does not exist, and null: each must still give a
                // proxy that can write, find and remove a product.
                foreach (string path in new[] { dll, Path.Combine(folder.Root, "none.dll"), null })
                {
                    var proxy = new Sollavo.Dm.IxleVikProxy.ProductManager(path);
                    Sollavo.Dm.IxleVikProxy.Product product = proxy.CreateProduct("Proxied", false);
                    product.SetAttribute("InstallRoot", folder.InstallRoot);
                    Assert.Equal(0, proxy.WriteProduct(product));
                    Assert.Equal(folder.InstallRoot, proxy.FindAllAppInstallations("Proxied").FirstProduct().GetAttribute("InstallRoot"));
                    Assert.Equal(0, proxy.Remove(proxy.FindInstallation("Proxied", folder.InstallRoot)));
                    // After removal, FirstProduct gives null for that app.
                    Assert.Null(proxy.FindAllAppInstallations("Proxied").FirstProduct());
                }
            }
        }
    }
}
