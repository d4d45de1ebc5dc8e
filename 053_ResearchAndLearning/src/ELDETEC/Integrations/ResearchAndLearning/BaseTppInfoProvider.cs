/*
 * Exposes tax-prep partner fields that are read lazily from subclass-supplied sources: each value
 * is fetched or parsed on first access and then cached in its backing field. The pub and product
 * ids come from splitting the "CCHTPPPub" cell on '|'. The form name and line number come from
 * splitting the research link the same way. Subclasses supply only GetCellValue and
 * GetResearchLink.
 */
using System;

namespace ELDETEC.Integrations.ResearchAndLearning
{
	public abstract class BaseTppInfoProvider : ITppInfoProvider
	{
		// Lazy-loaded fields
		private string _year;
		private string _formName;
		private string _researchLink;
		private string _pubInfo;
		private string _pubId;
		private string _productId;
		private string _lineNumber;

		protected abstract string GetCellValue(string cellName);
		protected abstract string GetResearchLink();

		/// <summary>
		/// The ?? operator caches only non-null values, so a null from GetResearchLink triggers a
		/// fresh call on every access.
		/// </summary>
		protected string ResearchLink => _researchLink ?? (_researchLink = GetResearchLink());
		protected string PubInfo => _pubInfo ?? (_pubInfo = GetCellValue("CCHTPPPub"));

		public string PubId
		{
			get
			{
				if (_pubId == null)
					ParsePubAndProductIds();
				return _pubId;
			}
		}

		public string ProductId
		{
			get
			{
				if (_productId == null)
					ParsePubAndProductIds();
				return _productId;
			}
		}

		public string LineNumber
		{
			get
			{
				if (_lineNumber == null)
					ParseFormAndLineNumber();
				return _lineNumber;
			}
		}

		public string Year => _year ?? (_year = GetCellValue("Year"));

		public string FormName
		{
			get
			{
				if (_formName == null)
					ParseFormAndLineNumber();
				return _formName;
			}
		}

		/// <summary>
		/// When this is false, the parse methods would split a null or blank string: a null makes
		/// Split throw, and a blank string yields empty ids.
		/// </summary>
		public bool IsValid => !string.IsNullOrWhiteSpace(ResearchLink) && !string.IsNullOrWhiteSpace(PubInfo);

		protected virtual void ParsePubAndProductIds()
		{
			var parts = PubInfo.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			// Exactly two non-empty pieces are needed. "A|B" gives pub A and product B, while "A",
			// "A|B|C" or "|" set both to empty strings. Empty rather than null stops later
			// accesses from parsing again.
			if (parts.Length == 2)
			{
				_pubId = parts[0];
				_productId = parts[1];
			}
			else
			{
				_pubId = string.Empty;
				_productId = string.Empty;
			}
		}

		protected virtual void ParseFormAndLineNumber()
		{
			var parts = ResearchLink.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 2)
			{
				_formName = parts[0];
				_lineNumber = parts[1];
			}
			else
			{
				_formName = string.Empty;
				_lineNumber = string.Empty;
			}
		}
	}
}
