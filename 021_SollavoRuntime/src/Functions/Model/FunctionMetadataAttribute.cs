/*
 * Attribute giving a class one integer Id, at most once per class and not inherited by subclasses.
 */
using System;

namespace Sollavo.Runtime.Functions.Model
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public class FunctionMetadataAttribute : Attribute
	{
		public FunctionMetadataAttribute(int id)
		{
			Id = id;
		}

		public int Id {get;private set;}
	}
}
