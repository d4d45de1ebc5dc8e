/*
 * A central catalogue of metadata keys for runtime form elements. Each key appears twice: a string
 * constant with its name and a static MetadataKey built from that constant. The key object also
 * carries the value's intrinsic type and, for some keys, an explicit PersistValue flag. Lookups by
 * name and by key object therefore use the same text.
 */
using System;
using System.Diagnostics;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Forms.Common
{
	public sealed class StandardRuntimeMetadata
	{
		/// <summary>
		/// DebuggerBrowsable Never hides the member from debugger variable windows; constants
		/// without it, such as HasCalculationName, still appear there.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string ValueFormatName = "ValueFormat";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string MaxLengthName = "MaxLength";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string InputValidatorName = "InputValidator";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string PartialInputValidatorName = "PartialInputValidator";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string LockedName = "Locked";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string ModifiedName = "Modified";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string DuplicatableName = "Duplicatable";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string UserCommentName = "UserComment";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string IsHiddenName = "IsHidden";		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string EstimatedName = "Estimated";		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string RequiredName = "Required";		
		/// <summary>
		/// These four names carry no DebuggerBrowsable attribute, unlike the constants above them.
		/// </summary>
		public const string HasCalculationName = "HasCalculation";		
		public const string NotOverridableName = "NotOverridable";		

		public const string EnteredValueName = "EnteredValue";		
		public const string CalculatedValueName = "CalculatedValue";	

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		public const string NicknameName = "Nickname";

		/// <summary>
		/// Release and conversion names have no matching attribute either and back the last group
		/// of keys below.
		/// </summary>
		public const string ReleaseDateName = "ReleaseDate";
		public const string ReleaseNotesName = "ReleaseNotes";

		public const string ConversionDateName = "ConversionDate";
		public const string ConversionSourceName = "ConversionSource";
		public const string ConversionSourceVersionName = "ConversionSourceVersion";

		/// <summary>
		/// Each Name comes from the constant above, so editing a constant renames its key too.
		/// Because the names are const, other assemblies keep the old text compiled in until they
		/// are rebuilt.
		/// </summary>
		public static readonly MetadataKey ValueFormat = new MetadataKey { Name = ValueFormatName, IntrinsicType = typeof(string) };
		/// <summary>
		/// Typed as string, so a maximum length is held as text here.
		/// </summary>
		public static readonly MetadataKey MaxLength = new MetadataKey { Name = MaxLengthName, IntrinsicType = typeof(string) };

		public static readonly MetadataKey InputValidator = new MetadataKey { Name = InputValidatorName, IntrinsicType = typeof(string)};
		public static readonly MetadataKey PartialInputValidator = new MetadataKey { Name = PartialInputValidatorName, IntrinsicType = typeof(string)};
		
		/// <summary>
		/// Bool keys with no PersistValue given, so they keep whatever default MetadataKey has.
		/// </summary>
		public static readonly MetadataKey Locked = new MetadataKey{ Name = LockedName, IntrinsicType = typeof(bool)};
		public static readonly MetadataKey Modified = new MetadataKey{Name = ModifiedName, IntrinsicType = typeof(bool)};
		public static readonly MetadataKey Duplicatable = new MetadataKey{Name = DuplicatableName, IntrinsicType = typeof (bool)};

		/// <summary>
		/// Every key in this group sets PersistValue: true for UserComment, Estimated and
		/// NotOverridable, and false for IsHidden, Required and HasCalculation.
		/// </summary>
		public static readonly MetadataKey UserComment = new MetadataKey { Name = UserCommentName, IntrinsicType = typeof(string), PersistValue = true };
		public static readonly MetadataKey IsHidden = new MetadataKey { Name = IsHiddenName, IntrinsicType = typeof(bool), PersistValue =false };
		public static readonly MetadataKey Estimated = new MetadataKey { Name = EstimatedName, IntrinsicType = typeof(bool), PersistValue = true };
		public static readonly MetadataKey Required = new MetadataKey { Name = RequiredName, IntrinsicType = typeof(bool), PersistValue = false };
		public static readonly MetadataKey HasCalculation = new MetadataKey { Name = HasCalculationName, IntrinsicType = typeof(bool), PersistValue = false };
		public static readonly MetadataKey NotOverridable = new MetadataKey { Name = NotOverridableName, IntrinsicType = typeof(bool), PersistValue = true };

		/// <summary>
		/// Both are bool; EnteredValue sets PersistValue true, while CalculatedValue leaves it at
		/// the MetadataKey default.
		/// </summary>
		public static readonly MetadataKey EnteredValue = new MetadataKey { Name = EnteredValueName, IntrinsicType = typeof(bool), PersistValue = true };
		public static readonly MetadataKey CalculatedValue = new MetadataKey { Name = CalculatedValueName, IntrinsicType = typeof(bool) };

		/// <summary>
		/// Nickname is a persisted string, like UserComment.
		/// </summary>
		public static readonly MetadataKey Nickname = new MetadataKey { Name = NicknameName, IntrinsicType = typeof(string), PersistValue = true };

		/// <summary>
		/// Every release and conversion key sets PersistValue true; the dates are typed DateTime
		/// and ConversionSourceVersion is int.
		/// </summary>
		public static readonly MetadataKey ReleaseDate = new MetadataKey() { Name = ReleaseDateName, IntrinsicType = typeof(DateTime), PersistValue  = true};
		public static readonly MetadataKey ReleaseNotes = new MetadataKey { Name = ReleaseNotesName, IntrinsicType = typeof(string), PersistValue = true };

		public static readonly MetadataKey ConversionDate = new MetadataKey() { Name = ConversionDateName, IntrinsicType = typeof(DateTime), PersistValue = true};
		public static readonly MetadataKey ConversionSource = new MetadataKey() { Name = ConversionSourceName, IntrinsicType = typeof(string), PersistValue  = true};
		public static readonly MetadataKey ConversionSourceVersion = new MetadataKey() { Name = ConversionSourceVersionName, IntrinsicType = typeof(int), PersistValue  = true};
	}
}
