/*
 * Builds file-system repositories for slots, bindings or schemas from a repository kind, a
 * provider and a root directory. CreateFileSystemRepository takes the root from the first argument
 * and dispatches on kind to a helper that switches on provider. Pairings that have no repository
 * return null instead of throwing. Schema-backed repositories get a manifest built by scanning the
 * root, and the generic overload only casts the result.
 */
using System;
using System.IO;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Support.Kman.Data;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;
using Sollavo.Etl.Xml.Schema;

namespace Sollavo.Etl.Support.Scripting
{
    public static class RepositoryFactory
    {
        public static BindingPoolDataSlotProcessor CreateDataSlotProcessor(IItemRepository<string, IDataSlotPool> dataSlotRepo)
        {
            return new BindingPoolDataSlotProcessor(dataSlotRepo);
        }

        public static object CreateFileSystemRepository(
            RepositoryKind kind,
            RepositoryProvider provider,
            params object[] args)
        {
            // The first argument may be a DirectoryInfo or a non-empty path string. Anything else,
            // such as an int or an empty string, gets ArgumentNullException, because the string
            // cast yields null.
            if (args == null || args.Length == 0)
            {
                throw new ArgumentNullException("args", "Must provide a path to to create a FileSystemRepository");
            }

            var root = args[0] as DirectoryInfo;
            if (root == null)
            {
                var path = args[0] as string;
                if (string.IsNullOrEmpty(path))
                {
                    throw new ArgumentNullException("args", "Path for FileSystemRepository cannot be null");
                }

                root = new DirectoryInfo(path);
            }

            // An unlisted kind throws ArgumentException, while an unlisted or unsupported provider
            // inside each helper returns null.
            switch (kind)
            {
                case RepositoryKind.Slot:
                    return CreateFileSystemSlotPoolRepository(provider, root, args);
                case RepositoryKind.Binding:
                    return CreateFileSystemBindingPoolRepository(provider, root, args);
                case RepositoryKind.Schema:
                    return CreateFileSystemSchemaRepository(provider, root, args);
                default:
                    throw new ArgumentException("Must provide a valid RepositoryKind to create a repository.", "kind");
            }
        }

        /// <summary>
        /// Because the result is cast, a wrong T throws InvalidCastException, while a null from an
        /// unsupported pairing comes back as null for a reference T.
        /// </summary>
        public static T CreateFileSystemRepository<T>(
            RepositoryKind kind,
            RepositoryProvider provider,
            params object[] args)
        {
            return (T)CreateFileSystemRepository(kind, provider, args);
        }

        /// <summary>
        /// Only the Schema provider builds a repository here, passing the root and its manifest;
        /// Kman, EtlTarget and any other provider give null.
        /// </summary>
        private static object CreateFileSystemSchemaRepository(RepositoryProvider provider, DirectoryInfo root, object[] args)
        {
            switch (provider)
            {
                case RepositoryProvider.Schema:
                    return new XmlSchemaSetFromDirectoryOfZipFilesRepository(root, GetSchemaManifest(root));
                case RepositoryProvider.Kman:
                    return null;
                case RepositoryProvider.EtlTarget:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Kman builds a ModuleBindingPoolRepository, and EtlTarget builds a
        /// FileSystemBindingPoolRepository given the .mefbnd extension string; Schema gives null.
        /// </summary>
        private static object CreateFileSystemBindingPoolRepository(RepositoryProvider provider, DirectoryInfo root, object[] args)
        {
            switch (provider)
            {
                case RepositoryProvider.Schema:
                    return null;
                case RepositoryProvider.Kman:
                    return new ModuleBindingPoolRepository(root);
                case RepositoryProvider.EtlTarget:
                    return new FileSystemBindingPoolRepository(root, ".mefbnd");
                default:
                    return null;
            }
        }

        private static object CreateFileSystemSlotPoolRepository(RepositoryProvider provider, DirectoryInfo root, object[] args)
        {
            switch (provider)
            {
                case RepositoryProvider.Schema:
                    return new SchemaDataSlotRepository(root, GetSchemaManifest(root));
                case RepositoryProvider.Kman:
                    return new ModuleDataSlotPoolRepository(root);
                case RepositoryProvider.EtlTarget:
                    return new FileSystemDataSlotPoolRepository(root);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Scans only the root itself, not its subdirectories, for .mefsm manifest files and reads
        /// them as XML. A fresh manifest is built on every call.
        /// </summary>
        private static DirectoryScanningSchemaManifest GetSchemaManifest(DirectoryInfo root)
        {
            return new DirectoryScanningSchemaManifest(
                rootDirectory: root,
                fileExtension: ".mefsm",
                scanSubdirectories: false,
                formatReader: new XmlSchemaManifestReader());
        }
    }
}
