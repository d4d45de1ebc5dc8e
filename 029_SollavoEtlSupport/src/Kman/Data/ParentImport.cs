/*
 * Describes how a template inherits entries from a parent template, holding the parent template
 * id, a directory, two root paths and an ordered list of per-form path renames. ModulePoolFactory
 * reads these to rewrite parent paths and select parent entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core.Values;

namespace Sollavo.Etl.Support.Kman.Data
{
	public class ParentImport
	{
		/// <summary>
		/// Each tuple holds the parent form, the source and target path segments, then three
		/// from/to rename pairs, in the order Add takes them.
		/// </summary>
		private readonly List<Tuple<string,string,string,Tuple<string,string,string,string,string,string>>> _imports = new List<Tuple<string, string, string, Tuple<string, string, string, string, string, string>>>();
		public DirectoryInfo Directory { get; set; }
		public int ParentTemplate { get; set; }
		public string FromRoot { get; set; }
		public string ToRoot { get; set; }

		/// <summary>
		/// Returns the list itself, in insertion order, typed as IEnumerable.
		/// </summary>
		public IEnumerable<Tuple<string, string, string,Tuple<string,string,string,string,string,string>>> Imports { get { return _imports; } }

		public void Add(string parentForm, string from, string to, string additionalNameChangeFrom1, string additionalNameChangeTo1, string additionalNameChangeFrom2,
			string additionalNameChangeTo2, string additionalNameChangeFrom3, string additionalNameChangeTo3)
		{
			_imports.Add(Tuple.Create(parentForm, from, to, Tuple.Create(additionalNameChangeFrom1, additionalNameChangeTo1, additionalNameChangeFrom2, additionalNameChangeTo2, additionalNameChangeFrom3, additionalNameChangeTo3)));
		}

		/// <summary>
		/// True only with an existing directory, both roots non-empty and at least one import
		/// added.
		/// </summary>
		public bool Exists { get { return Directory != null && Directory.Exists && !string.IsNullOrEmpty(FromRoot) && !string.IsNullOrEmpty(ToRoot) && Imports.Any(); } }
	}
}
