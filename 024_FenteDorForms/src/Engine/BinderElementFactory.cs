using System;
using FenteDor.Forms.StaticData;
namespace FenteDor.Forms.Engine {
  /// <summary>
  /// Makes implementations of binder elements.
  /// </summary>
  internal static class BinderElementFactory {

    /// <summary>
    /// Factory create a Package.
    /// </summary>
    /// <param name="mediator">Mediator that wraps the binder.</param>
    /// <param name="staticData">Static data to make the package from.</param>
    /// <returns>The created package.</returns>
    public static Package NewPackage(CalcEngineMediator mediator, PackageStaticData staticData) {
      return new Package(mediator, staticData);
    }

    /// <summary>
    /// Factory creator for module.
    /// </summary>
    /// <param name="mediator">Mediator that wraps binder.</param>
    /// <param name="staticData">Static data to use to implement the module.</param>
    /// <returns>The created module.</returns>
    public static Module NewModule(CalcEngineMediator mediator, ModuleStaticData staticData) {
      return new Module(mediator, staticData);
    }

    /// <summary>
    /// Factory form create.
    /// </summary>
    /// <param name="mediator">Mediator which wraps the binder.</param>
    /// <param name="staticData">Static data for form creation.</param>
    /// <param name="copy">The copy to create.</param>
    /// <returns>Created form.</returns>
    public static Form NewForm(CalcEngineMediator mediator, FormStaticData staticData, int copy) {
      // Scratchpad is checked before Statement, so static data flagged as both builds a
      // Scratchpad.
      if(staticData.IsScratchpad) {
        return new Scratchpad(mediator, staticData, copy);
      }
      if(staticData.IsStatement) {
        return new Statement(mediator, staticData, copy);
      }
      // Static data that is neither scratchpad nor statement builds a plain Form.
      return new Form(mediator, staticData, copy);
    }

    /// <summary>
    /// Create an entry from static data.
    /// </summary>
    /// <param name="mediator">Binder wrapper/mediator.</param>
    /// <param name="staticData">Entry static data.</param>
    /// <param name="parent">Parent form of the entry.</param>
    /// <param name="copy">The copy number to create.</param>
    /// <returns>Entry value that has been created.</returns>
    public static Entry NewEntry(CalcEngineMediator mediator, EntryStaticData staticData, Form parent, int copy) {
      Entry entry;
      // This tells use that the entry type is an Int32, Double, Decimal, Boolean, String, or DateTime
      switch(staticData.EntryType) {
        case System.TypeCode.Boolean:
          entry = new BooleanEntry(mediator, staticData, parent, copy);
          break;
        case System.TypeCode.DateTime:
          entry = new DateTimeEntry(mediator, staticData, parent, copy);
          break;
        case System.TypeCode.Decimal:
          entry = new DecimalEntry(mediator, staticData, parent, copy);
          break;
        case System.TypeCode.Double:
          entry = new DoubleEntry(mediator, staticData, parent, copy);
          break;
        case System.TypeCode.Int32:
          entry = new Int32Entry(mediator, staticData, parent, copy);
          break;
        case System.TypeCode.String:
          entry = new StringEntry(mediator, staticData, parent, copy);
          break;
        default:
          // Any other TypeCode, such as Int64 or Single, is rejected when the entry is created.
          throw new EngineException("Unknown Entry Type read from static data");
      }
      return entry;
    }

    /// <summary>
    /// Create an entry from static data.
    /// </summary>
    /// <param name="mediator">Binder Wrapper/mediator.</param>
    /// <param name="staticData">Static data used to create entry.</param>
    /// <param name="parent">Parent form which will contain entry.</param>
    /// <returns>Entry created.</returns>
    public static Entry NewEntry(CalcEngineMediator mediator, EntryStaticData staticData, Form parent) {
      // Copy numbers start at 1, so a new non-copied entry is copy 1.
      return NewEntry(mediator, staticData, parent, 1);
    }

  }
}
