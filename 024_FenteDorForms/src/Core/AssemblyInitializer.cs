using System;
using System.Reflection;
using FenteDor.Core;

namespace FenteDor.Forms.Core
{
	[Serializable]
	public abstract class AssemblyInitializer : MarshalByRefObject
	{
		private static bool _loadCalled;
		private static bool _loading;

		/// <summary>
		/// Called when the assembly is loaded to allow the specific assembly to
		/// hook in and setup anything it needs.
		/// </summary>
		public abstract void Initialize();

		/// <summary>
		/// Both flags prevent running twice, including a call made again from inside an initializer
		/// while loading.
		/// </summary>
		public static void Load()
		{
			//# Ignore multiple load calls
			if (_loadCalled || _loading)
				return;

			//# Hook the AppDomain so we get assembly events (no, I'm serious - we need to load all the assemblies)
			AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;

			//# Loop through all assemblies and perform the setup
			_loading = true;
			try
			{
				// Call for all the loaded assemblies
				AssemblyUtils.CallForLoadedAssemblies(CurrentDomain_AssemblyLoad);
			}
			finally
			{
				// A failed scan still clears _loading but leaves _loadCalled false, so Load can be
				// tried again and attaches the handler again.
				_loading = false;
			}
			_loadCalled = true;
		}

		private static void CurrentDomain_AssemblyLoad(Object sender, AssemblyLoadEventArgs args)
		{
			AssemblyInitializationAttribute[] attrs = (AssemblyInitializationAttribute[])
				args.LoadedAssembly.GetCustomAttributes(typeof(AssemblyInitializationAttribute),
				false);

			foreach (AssemblyInitializationAttribute attr in attrs)
			{
				// Each type named by the attribute must derive from AssemblyInitializer and have a
				// public parameterless constructor.
				AssemblyInitializer initializer = (AssemblyInitializer)Activator.CreateInstance(attr.Type);

				initializer.Initialize();
			}
		}
	}
}
