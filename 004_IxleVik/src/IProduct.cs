using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace IxleVik
{
	/// <summary>
	/// IxleVik.IProduct
	///
	/// Defines an object that represents a product based on the information it supplies.
	/// </summary>
	[Guid("CA4B5993-4CCF-4d2a-8687-6D7612CC136C")]
	[ComVisible(true)]
	public interface IProduct
	{
		///<summary>
		///Return true if the atribute exists.  Match for case sensitive.
		///</summary>
		///<param name="sAttribute">Case sensitive string</param>
		///<returns>bool</returns>
		bool HasAttribute(string sAttribute);

		///<summary>
		///Return the value of the attribute.
		///</summary>
		///<param name="sAttribute">Case sensitive</param> 
		///<returns>Value as string or empty</returns>
		string GetAttribute(string sAttribute);

		///<summary>
		///Set the value of the attribute
		///</summary>
		///<param name="sAttribute">Case sensitive</param>
		///<param name="val">Overwriting value or new</param>
		void SetAttribute(string sAttribute, string val);

		/// <summary>
		/// Count, AttributeName and AttributeValue let COM clients list all attributes by index,
		/// from 0 to Count() minus 1.
		/// </summary>
		int Count();
		string AttributeName(int iIndex);
		string AttributeValue(int iIndex);
	}
}
