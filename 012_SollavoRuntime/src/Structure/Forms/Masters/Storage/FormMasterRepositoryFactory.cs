/*
 * Defines the metadata keys that describe a form master and builds form master repositories over a
 * two-level container layout. A root "Masters" container holds "Master" containers, and each of
 * those has "StaticCalcs" and "Presentation" content. Both levels keep their metadata in
 * "master.meta". The layout is backed either entirely by folders, or by folders that hold zipped
 * masters with the ".sfsfmz" extension. The public factory methods supply a standard presentation
 * factory and an empty static calc form per id, then hand the container and its change watcher to
 * ContainerBasedFormMasterRepository.
 */
using System;
using System.IO;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Storage.Zip;
using Sollavo.Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Standard;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
	/// <summary>
	/// Catalogue of form master metadata keys. All 35 keys are declared the same way: string-typed,
	/// with PersistValue set. Every name starts with "FormMaster.", the same prefix the CSV
	/// metadata repository passes when it reads its file. Each key has a matching const string
	/// further down that holds the same name.
	/// </summary>
	public sealed class FormMasterMetadata
	{
		public static readonly MetadataKey Year = new MetadataKey {PersistValue = true, Name = "FormMaster.Year", IntrinsicType = typeof (string)};

		/// <summary>
		/// The CSV metadata repository reads this key from each metadata set and skips any set
		/// where it has no value, so a master row without it never becomes a descriptor.
		/// </summary>
		public static readonly MetadataKey MasterName = new MetadataKey
															{
																Name = "FormMaster.MasterName",
																IntrinsicType = typeof (string),
																PersistValue = true
															};

		public static readonly MetadataKey DataVer = new MetadataKey
														 {
															 Name = "FormMaster.DataVer",
															 IntrinsicType = typeof (string),
															 PersistValue = true
														 };

		public static readonly MetadataKey TableName = new MetadataKey
														   {
															   Name = "FormMaster.TableName",
															   IntrinsicType = typeof (string),
															   PersistValue = true
														   };

		public static readonly MetadataKey Period = new MetadataKey
														{
															Name = "FormMaster.Period",
															IntrinsicType = typeof (string),
															PersistValue = true
														};

		public static readonly MetadataKey SzpCheckSum = new MetadataKey
															 {
																 Name = "FormMaster.SzpCheckSum",
																 IntrinsicType = typeof (string),
																 PersistValue = true
															 };

		public static readonly MetadataKey OriginalVer = new MetadataKey
															 {
																 Name = "FormMaster.OriginalVer",
																 IntrinsicType = typeof (string),
																 PersistValue = true
															 };

		public static readonly MetadataKey LatestRev = new MetadataKey
														   {
															   Name = "FormMaster.LatestRev",
															   IntrinsicType = typeof (string),
															   PersistValue = true
														   };

		public static readonly MetadataKey RevCheckSum = new MetadataKey
															 {
																 Name = "FormMaster.RevCheckSum",
																 IntrinsicType = typeof (string),
																 PersistValue = true
															 };

		public static readonly MetadataKey Set = new MetadataKey
													 {
														 Name = "FormMaster.Set",
														 IntrinsicType = typeof (string),
														 PersistValue = true
													 };

		public static readonly MetadataKey Approved = new MetadataKey
														  {
															  Name = "FormMaster.Approved",
															  IntrinsicType = typeof (string),
															  PersistValue = true
														  };

		public static readonly MetadataKey Flag = new MetadataKey
													  {
														  Name = "FormMaster.Flag",
														  IntrinsicType = typeof (string),
														  PersistValue = true
													  };

		public static readonly MetadataKey PdfVer = new MetadataKey
														{
															Name = "FormMaster.PdfVer",
															IntrinsicType = typeof (string),
															PersistValue = true
														};

		public static readonly MetadataKey InsCheckSum = new MetadataKey
															 {
																 Name = "FormMaster.InsCheckSum",
																 IntrinsicType = typeof (string),
																 PersistValue = true
															 };

		public static readonly MetadataKey HasInstruction = new MetadataKey
																{
																	Name = "FormMaster.HasInstruction",
																	IntrinsicType = typeof (string),
																	PersistValue = true
																};

		public static readonly MetadataKey CoreForm = new MetadataKey
														  {
															  Name = "FormMaster.CoreForm",
															  IntrinsicType = typeof (string),
															  PersistValue = true
														  };

		public static readonly MetadataKey FormVer = new MetadataKey
														 {
															 Name = "FormMaster.FormVer",
															 IntrinsicType = typeof (string),
															 PersistValue = true
														 };

		public static readonly MetadataKey MainForm = new MetadataKey
														  {
															  Name = "FormMaster.MainForm",
															  IntrinsicType = typeof (string),
															  PersistValue = true
														  };

		public static readonly MetadataKey RecordType = new MetadataKey
															{
																Name = "FormMaster.RecordType",
																IntrinsicType = typeof (string),
																PersistValue = true
															};

		public static readonly MetadataKey Alert = new MetadataKey
													   {
														   Name = "FormMaster.Alert",
														   IntrinsicType = typeof (string),
														   PersistValue = true
													   };

		public static readonly MetadataKey FormDataVer = new MetadataKey
															 {
																 Name = "FormMaster.FormDataVer",
																 IntrinsicType = typeof (string),
																 PersistValue = true
															 };

		public static readonly MetadataKey FormDataChkSum = new MetadataKey
																{
																	Name = "FormMaster.FormDataChkSum",
																	IntrinsicType = typeof (string),
																	PersistValue = true
																};

		public static readonly MetadataKey FormVerEFMin = new MetadataKey
															  {
																  Name = "FormMaster.FormVerEFMin",
																  IntrinsicType = typeof (string),
																  PersistValue = true
															  };

		public static readonly MetadataKey PrintSequence = new MetadataKey
															   {
																   Name = "FormMaster.PrintSequence",
																   IntrinsicType = typeof (string),
																   PersistValue = true
															   };

		public static readonly MetadataKey MenuName = new MetadataKey
														  {
															  Name = "FormMaster.MenuName",
															  IntrinsicType = typeof (string),
															  PersistValue = true
														  };

		public static readonly MetadataKey FormName = new MetadataKey
														  {
															  Name = "FormMaster.FormName",
															  IntrinsicType = typeof (string),
															  PersistValue = true
														  };

		public static readonly MetadataKey FormGroup = new MetadataKey
														   {
															   Name = "FormMaster.FormGroup",
															   IntrinsicType = typeof (string),
															   PersistValue = true
														   };

		public static readonly MetadataKey FormDescription = new MetadataKey
																 {
																	 Name = "FormMaster.FormDescription",
																	 IntrinsicType = typeof (string),
																	 PersistValue = true
																 };

		public static readonly MetadataKey TabOrder = new MetadataKey
														  {
															  Name = "FormMaster.TabOrder",
															  IntrinsicType = typeof (string),
															  PersistValue = true
														  };

		public static readonly MetadataKey FormType = new MetadataKey
														  {
															  Name = "FormMaster.FormType",
															  IntrinsicType = typeof (string),
															  PersistValue = true
														  };

		public static readonly MetadataKey Jurisdiction = new MetadataKey
															  {
																  Name = "FormMaster.Jurisdiction",
																  IntrinsicType = typeof (string),
																  PersistValue = true
															  };

		public static readonly MetadataKey PrintPrepCopy = new MetadataKey
															   {
																   Name = "FormMaster.PrintPrepCopy",
																   IntrinsicType = typeof (string),
																   PersistValue = true
															   };

		public static readonly MetadataKey PrintCustCopy = new MetadataKey
															   {
																   Name = "FormMaster.PrintCustCopy",
																   IntrinsicType = typeof (string),
																   PersistValue = true
															   };

		public static readonly MetadataKey PrintFilingCopy = new MetadataKey
																 {
																	 Name = "FormMaster.PrintFilingCopy",
																	 IntrinsicType = typeof (string),
																	 PersistValue = true
																 };

		public static readonly MetadataKey ChildOf = new MetadataKey
														 {
															 Name = "FormMaster.ChildOf",
															 IntrinsicType = typeof (string),
															 PersistValue = true
														 };

		/// <summary>
		/// Const copies of the key names above, usable where a compile-time constant is needed,
		/// such as case labels or attribute arguments. They are not derived from the keys, so
		/// renaming a key means editing both its Name and the matching const, or the two will
		/// disagree.
		/// </summary>
		public const string YearName = "FormMaster.Year";

		public const string MasterNameName = "FormMaster.MasterName";

		public const string DataVerName = "FormMaster.DataVer";

		public const string TableNameName = "FormMaster.TableName";

		public const string PeriodName = "FormMaster.Period";

		public const string SzpCheckSumName = "FormMaster.SzpCheckSum";

		public const string OriginalVerName = "FormMaster.OriginalVer";

		public const string LatestRevName = "FormMaster.LatestRev";

		public const string RevCheckSumName = "FormMaster.RevCheckSum";

		public const string SetName = "FormMaster.Set";

		public const string ApprovedName = "FormMaster.Approved";

		public const string FlagName = "FormMaster.Flag";

		public const string PdfVerName = "FormMaster.PdfVer";

		public const string InsCheckSumName = "FormMaster.InsCheckSum";

		public const string HasInstructionName = "FormMaster.HasInstruction";

		public const string CoreFormName = "FormMaster.CoreForm";

		public const string FormVerName = "FormMaster.FormVer";

		public const string MainFormName = "FormMaster.MainForm";

		public const string RecordTypeName = "FormMaster.RecordType";

		public const string AlertName = "FormMaster.Alert";

		public const string FormDataVerName = "FormMaster.FormDataVer";

		public const string FormDataChkSumName = "FormMaster.FormDataChkSum";

		public const string FormVerEFMinName = "FormMaster.FormVerEFMin";

		public const string PrintSequenceName = "FormMaster.PrintSequence";

		public const string MenuNameName = "FormMaster.MenuName";

		public const string FormNameName = "FormMaster.FormName";

		public const string FormGroupName = "FormMaster.FormGroup";

		public const string FormDescriptionName = "FormMaster.FormDescription";

		public const string TabOrderName = "FormMaster.TabOrder";

		public const string FormTypeName = "FormMaster.FormType";

		public const string JurisdictionName = "FormMaster.Jurisdiction";

		public const string PrintPrepCopyName = "FormMaster.PrintPrepCopy";

		public const string PrintCustCopyName = "FormMaster.PrintCustCopy";

		public const string PrintFilingCopyName = "FormMaster.PrintFilingCopy";

		public const string ChildOfName = "FormMaster.ChildOf";
	}

	/// <summary>
	/// Builds form master repositories. Every public overload sets the presentation factory to
	/// StandardFormPresentationFactory creating "NewForm", and the calc factory to a new empty
	/// StaticCalcForm for the requested id. onWriteFunc defaults to null and is passed unchanged to
	/// every container builder.
	/// </summary>
	public static class FormMasterRepositoryFactory
	{
		/// <summary>
		/// Describes the container tree. The inner builder provides the per-master container and
		/// its two content types, both created by its SameContainerContentFactory. The outer
		/// builder provides the root container that lists the masters. Passing one builder for both
		/// levels gives a plain folder layout, while passing two different builders lets the
		/// masters use a different storage format from the root listing.
		/// </summary>
		private static Container BuildContainer(IContainerContext context,
			IContainerBuilder outerContainerBuilder, IContainerBuilder innerContainerBuilder)
		{
			var staticCalcContentDef = new ContentDefinition(innerContainerBuilder.SameContainerContentFactory);
			var presentationContainerDef = new ContentDefinition(innerContainerBuilder.SameContainerContentFactory);

			// These reader and writer variables are reassigned below for the outer level, so the
			// inner definition must be constructed with them before they are overwritten.
			var metaWriteFunc = innerContainerBuilder.GetContainerMetadataWriter("master.meta");
			var metaReadFunc = innerContainerBuilder.GetContainerMetadataReader("master.meta");
			var staticContainerDef = new ContainerDefinition(
				innerContainerBuilder.ContainerFactory, metaReadFunc, metaWriteFunc);

			// Registers the two content slots that each master container can hold.
			staticContainerDef.AddContentType((Variant)"StaticCalcs", staticCalcContentDef);
			staticContainerDef.AddContentType((Variant)"Presentation", presentationContainerDef);

			metaWriteFunc = outerContainerBuilder.GetContainerMetadataWriter("master.meta");
			metaReadFunc = outerContainerBuilder.GetContainerMetadataReader("master.meta");
			var masterContainerDef = new ContainerDefinition(outerContainerBuilder.ContainerFactory, metaReadFunc, metaWriteFunc);
			// Registers the per-master definition as the "Master" child type of the root
			// definition.
			masterContainerDef.AddContainerType((Variant)"Master", staticContainerDef);

			// The root has no parent container and passes "Masters" as both arguments of its key.
			// The context carries the storage location supplied by the caller.
			return new Container(null, ContainerKey.Create((Variant)"Masters", (Variant)"Masters"), context,
				masterContainerDef);
		}

		/// <summary>
		/// Uses a single FileBasedContainerBuilder for both levels and returns it through the out
		/// parameter. The caller needs this same builder instance to obtain the change watcher for
		/// the container it built.
		/// </summary>
		private static Container BuildDirectoryContainer(string folder, Func<string, bool> onWriteFunc, out IContainerBuilder builder)
		{
			builder = new FileBasedContainerBuilder(onWriteFunc);
			return BuildContainer(new ContainerContext((Variant)folder, false), builder, builder);
		}

		/// <summary>
		/// The folder's full path becomes the container context, so a relative and an absolute
		/// DirectoryInfo for the same folder give the same repository root.
		/// </summary>
		private static IFormMasterRepository CreateWithDirectoryMasters(DirectoryInfo folder, IRuntimeFunctionLibrary functionLibrary,
			Func<IFormPresentation> formPresentationFactory, Func<FormMasterId, IStaticCalcForm> calcFactory,
			IArrayCreator arrayCreator, Func<string, bool> onWriteFunc)
		{
			IContainerBuilder builder;
			var container = BuildDirectoryContainer(folder.FullName, onWriteFunc, out builder);
			var containerChangeWatcher = builder.GetContainerObservableSubjectHost(container);
			return new ContainerBasedFormMasterRepository(container, containerChangeWatcher, functionLibrary, formPresentationFactory, calcFactory,
				arrayCreator);
		}

		/// <summary>
		/// Zip layout: the root listing is handled by a file-based builder, and each master by a
		/// zip-based builder given the ".sfsfmz" extension. The change watcher comes from the outer
		/// builder, the one that built the root container.
		/// </summary>
		private static IFormMasterRepository CreateWithZipMasters(Variant configuration, IRuntimeFunctionLibrary functionLibrary,
			Func<IFormPresentation> formPresentationFactory, Func<FormMasterId, IStaticCalcForm> calcFactory,
			IArrayCreator arrayCreator, Func<string, bool> onWriteFunc)
		{
			var outerContainerBuilder = new FileBasedContainerBuilder(onWriteFunc);
			var innerContainerBuilder = new ZipBasedContainerBuilder(".sfsfmz", onWriteFunc);

			var ctx = new ContainerContext(configuration, false);
			var container = BuildContainer(ctx, outerContainerBuilder, innerContainerBuilder);
			var containerChangeWatcher = outerContainerBuilder.GetContainerObservableSubjectHost(container);
			return new ContainerBasedFormMasterRepository(container, containerChangeWatcher, functionLibrary, formPresentationFactory, calcFactory,
				arrayCreator);
		}

		/// <summary>
		/// Converts the folder to its full path and delegates to the private overload. One
		/// presentation factory instance is captured and reused by every call of the returned
		/// presentation delegate.
		/// </summary>
		public static IFormMasterRepository CreateWithZipMasters(DirectoryInfo folder, IRuntimeFunctionLibrary library, IArrayCreator arrayCreator, Func<string, bool> onWriteFunc = null)
		{
			var presentationFactory = new StandardFormPresentationFactory();
			return CreateWithZipMasters((Variant)folder.FullName, library, () => presentationFactory.Create("NewForm"),
				(FormMasterId id) => new StaticCalcForm(id), arrayCreator, onWriteFunc);
		}

		/// <summary>
		/// Works like the folder overload but takes the container context value directly, for
		/// callers that already hold a configuration Variant.
		/// </summary>
		public static IFormMasterRepository CreateWithZipMasters(Variant configuration, IRuntimeFunctionLibrary library,
			IArrayCreator arrayCreator, Func<string, bool> onWriteFunc = null)
		{
			var presentationFactory = new StandardFormPresentationFactory();
			return CreateWithZipMasters(configuration, library, () => presentationFactory.Create("NewForm"),
				id => new StaticCalcForm(id), arrayCreator, onWriteFunc);
		}

		/// <summary>
		/// Rejects a null folder with ArgumentNullException before any builder is created.
		/// </summary>
		public static IFormMasterRepository CreateWithDirectoryMasters(DirectoryInfo folder, IRuntimeFunctionLibrary functionLibrary, IArrayCreator arrayCreator, Func<string, bool> onWriteFunc = null)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}

			var presentationFactory = new StandardFormPresentationFactory();
			return CreateWithDirectoryMasters(folder, functionLibrary, () => presentationFactory.Create("NewForm"),
				id => new StaticCalcForm(id), arrayCreator, onWriteFunc);
		}
	}
}
