/*
 * Static entry point that resolves a filename's Package and FileType through one shared instance.
 * That instance holds two resolvers loaded from application configuration sections.
 */
using System.Configuration;
using FenteDor.Taxes.Internal;

namespace FenteDor.Taxes.Internal
{
    internal class TaxFilePropertiesResolver
    {
        readonly FileTypeResolver _fileTypeResolver;
        readonly PackageTypeResolver _packageTypeResolver;

        TaxFilePropertiesResolver()
        {
            // Both sections must exist in configuration, or the matching field stays null and the
            // later Resolve call fails.
            _fileTypeResolver = (FileTypeResolver)ConfigurationManager.GetSection("FenteDor.Taxes/fileTypeRules");
            _packageTypeResolver = (PackageTypeResolver)ConfigurationManager.GetSection("FenteDor.Taxes/packageTypeRules");
        }

        static TaxFilePropertiesResolver Instance
        {
            get { return TaxFilePropertiesResolverBuilder.Instance; }
        }

        Package InternalGetPackage(string filename) { return _packageTypeResolver.Resolve(filename); }

        FileType InternalGetFileType(string filename) { return _fileTypeResolver.Resolve(filename); }

        public static Package GetPackage(string filename)
        {
            return Instance.InternalGetPackage(filename);
        }

        public static FileType GetFileType(string filename)
        {
            return Instance.InternalGetFileType(filename);
        }

        // internal class used for thread-safe singleton
        class TaxFilePropertiesResolverBuilder
        {
            /// <summary>
            /// The CLR runs type initialization once, so the instance is built only on demand and
            /// every thread sees the same one.
            /// </summary>
            public static readonly TaxFilePropertiesResolver Instance = new TaxFilePropertiesResolver();
        }
    }
}
