using System;

namespace FenteDor.Forms.Core
{
	/// <summary>
	/// Base class for singletons whose concrete type can be chosen by configuration.
	/// </summary>
	public abstract class Singleton<T>
	{
		protected Singleton()
		{
		}

		protected static T CreateInstance(Type type)
		{
			if (!typeof(T).IsAssignableFrom(type))
				throw new Exception(string.Format("{0} must be a class that decends from {1}.", type.ToString(), typeof(T).ToString()));

			return (T)Activator.CreateInstance(type);
		}

		/// <summary>
		/// A null or empty type name falls back to T itself, so T must then be concrete and have a
		/// public parameterless constructor.
		/// </summary>
		protected static T CreateInstance(string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
				return CreateInstance(typeof(T));

			Type type = Type.GetType(typeName);
			return CreateInstance(type);
		}
	}
}
