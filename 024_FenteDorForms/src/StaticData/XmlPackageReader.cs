using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;


namespace FenteDor.Forms.StaticData
{
	/// <summary>
	/// Used to process our specific type of static package XML.
	/// </summary>
	internal class XmlPackageReader
	{

		private XPathNavigator GetResultNodeForQuery( XPathNavigator nav, string xpathQuery )
		{
			// The query must match exactly one node; zero or several matches both throw, with the
			// query text in the message.
			XPathNodeIterator itr = nav.Select( xpathQuery );

			// failed to find a result node
			if ( itr == null || itr.Count == 0 )
				throw new ArgumentException( string.Format ( CultureInfo.InvariantCulture, Properties.Resources.XmlPackageLoaderNodeNotFound, xpathQuery ) );

			// more than one result found
			if ( itr.Count > 1 )
				throw new ArgumentException ( string.Format ( CultureInfo.InvariantCulture, Properties.Resources.XmlPackageLoaderNonSingletonQueryResult, xpathQuery ) );

			// move to the only one and return it
			itr.MoveNext();
			return itr.Current;
		}

		private XPathNavigator GetPackageNode( XPathNavigator nav )
		{
			// "//package" searches the whole document, so a package element at any depth counts,
			// and nested or repeated ones make the read fail.
			return this.GetResultNodeForQuery( nav, "//package" );
		}

		private PackageStaticData ProcessPackageNode( XPathNavigator nav )
		{
			// A missing packageid attribute gives an empty string, which Convert.ToInt32 rejects
			// with a FormatException; non-numeric text fails the same way.
			int id = Convert.ToInt32( nav.GetAttribute("packageid", "").ToString() );

			string name = nav.GetAttribute("name", "");

			// A missing base-module attribute gives an empty string, not null.
			string baseModule = nav.GetAttribute("base-module", "");

			return new PackageStaticData ( name, id ) { BaseModuleName = baseModule };
		}

		public PackageStaticData Read(Stream data)
		{
			// load it in
			XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			XPathDocument xdoc;
			using ( XmlReader reader = XmlReader.Create( data, settings ) )
				xdoc = new XPathDocument( reader );
			XPathNavigator nav = this.GetPackageNode( xdoc.CreateNavigator() );

			// process it
			return this.ProcessPackageNode( nav );
		}
	}
}
