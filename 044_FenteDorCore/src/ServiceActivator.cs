using System;
using CommonServiceLocator;
using Serilog;

namespace FenteDor.Core
{
	/// <summary>
	/// Provides the caller with a mechanism for mapping service types to implementation types and later constructing instances of those implementations.
	/// </summary>
	[Obsolete("Use DI")]
	public static class ServiceActivator
	{
		/// <summary>
		/// Checks to see if a concrete type has been mapped to the indicated service type.
		/// </summary>
		/// <typeparam name="T">The type of service to check</typeparam>
		/// <returns>True if a concrete type has been mapped; otherwise, false.</returns>
		[Obsolete("There is no replacement", true)]
		public static bool IsServiceMapped<T>()
		{
			// These members are kept only so that existing callers fail at compile time, because
			// the Obsolete error flag is set. A call made through reflection still throws here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Adds a service to concrete type mapping.
		/// </summary>
		/// <param name="serviceType">Service type.</param>
		/// <param name="mappedType">The set of types from which the mappedType must be derived from.</param>
		[Obsolete("Register services in the container registered with CommonServiceLocator.", true)]
		public static void AddServiceMapping(Type serviceType, Type mappedType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Replaces a service to concrete type mapping.
		/// </summary>
		/// <param name="serviceType">Service type.</param>
		/// <param name="mappedType">The set of types from which the mappedType must be derived from.</param>
		[Obsolete("Register services in the container registered with CommonServiceLocator.", true)]
		public static void ReplaceServiceMapping(Type serviceType, Type mappedType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Either adds or replaces a service to concrete type mapping.
		/// </summary>
		/// <param name="serviceType">Service type.</param>
		/// <param name="mappedType">The set of types from which the mappedType must be derived from.</param>
		[Obsolete("Register services in the container registered with CommonServiceLocator.", true)]
		public static void AddOrReplaceServiceMapping(Type serviceType, Type mappedType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Use CommonServiceLocator.ServiceLocator.Current.GetInstance&lt;T&gt;() with at least one
		/// ServiceLocator provider configured.
		/// </summary>
		/// <typeparam name="T">The service to activate. This should be an interface type.</typeparam>
		/// <param name="args">Zero or more parameters to pass to a non-default constructor.</param>
		/// <returns>
		/// The T instance of the service.
		/// </returns>
		[Obsolete("Replace with DI. At a minimum, you must replace this with GetService<T>()", true)]
		public static T GetService<T>(params object[] args)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Rewritten to use CommonServiceLocator internally. Replace calls with DI or CommonServiceLocator.
		/// </summary>
		/// <typeparam name="T">The service to activate. This should be an interface type.</typeparam>
		/// <param name="name">The named instance to return. May be null.</param>
		/// <param name="caller"></param>
		/// <param name="sourceFilePath"></param>
		/// <param name="sourceLineNumber"></param>
		/// <returns></returns>
		/// <exception cref="System.InvalidOperationException"></exception>
		[Obsolete("Rewritten to use CommonServiceLocator internally. You must now at least configure a ServiceLocatorProvider and set it on the ServiceLocator. Replace calls with DI or CommonServiceLocator.")]
		public static T GetService<T>(string? name = default
			, [System.Runtime.CompilerServices.CallerMemberName] string? caller = default
			, [System.Runtime.CompilerServices.CallerFilePath] string? sourceFilePath = default
			, [System.Runtime.CompilerServices.CallerLineNumber] int? sourceLineNumber = default)
		{
			// Log the call first, just incase we blow up getting the service.
			Log.Error("Deprecated {Method} in {Class} was called by {Caller} from {File}:{Line}", nameof(GetService), nameof(ServiceActivator), caller, sourceFilePath, sourceLineNumber);

			// Log the service type too so the wire has the type, the method, the caller's line for the method, and the caller's line for this method (so it
			// can be found fast when exploring the code.
			Log.Error("Type {Type} was requested from the deprecated ServiceActivator", typeof(T).Name);

			// Both log entries are written before this check, so every call is recorded even when
			// no locator is configured.
			if (!CommonServiceLocator.ServiceLocator.IsLocationProviderSet)
			{
				throw new InvalidOperationException("No IServiceLocator has been configured.");
			}

			// A null or empty name requests the default registration. Any other name requests that
			// named instance.
			if (!string.IsNullOrEmpty(name))
			{
				return CommonServiceLocator.ServiceLocator.Current.GetInstance<T>(name);
			}

			return CommonServiceLocator.ServiceLocator.Current.GetInstance<T>();
		}
	}
}
