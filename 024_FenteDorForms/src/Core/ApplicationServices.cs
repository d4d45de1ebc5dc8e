/*
 * Supplies application settings through a singleton whose concrete type comes from the
 * ApplicationServicesType setting. Subclasses override the virtual members; the base versions
 * return null, empty or fixed values. Instance forwards to the nested SingletonFactory, whose
 * static field builds the object once.
 */
using System.Globalization;
using FenteDor.Core;
using FenteDor.Forms.Core;
using FenteDor.Forms.Properties;


namespace FenteDor.Forms.Core
{
	/// <summary>
	/// Extension point for applications to provide application settings and frameworks (1040, 1065, etc).
	/// </summary>
	public class ApplicationServices : Singleton<ApplicationServices>
	{
		private class SingletonFactory
		{
			/// <summary>
			/// An empty setting creates the base class itself, and a type name that isn't
			/// assignable to ApplicationServices throws.
			/// </summary>
			private static ApplicationServices _instance = CreateInstance(
				FenteDor.Forms.Properties.Settings.Default.ApplicationServicesType);

			public static ApplicationServices Instance
			{
				get { return _instance; }
			}
		}

		public static ApplicationServices Instance
		{
			get { return SingletonFactory.Instance; }
		}

		public virtual bool? GetBooleanSetupValue(string sectionName, string valueName)
		{
			return null;
		}

		public virtual string GetStringSetupValue(string sectionName, string valueName)
		{
			return string.Empty;
		}

		public virtual object GetApplicationValue(string valueName)
		{
			return null;
		}

		public virtual int AppType
		{
			get { return 3; }
		}

		public virtual CultureInfo ViewPresentationCulture
		{
			get { return CultureInfo.CurrentUICulture; }
		}

		public virtual IRuntimeResources RuntimeResources
		{
			// A new RuntimeResourcesDirectory is built on every read.
			get { return new RuntimeResourcesDirectory(); }
		}
	}
}
