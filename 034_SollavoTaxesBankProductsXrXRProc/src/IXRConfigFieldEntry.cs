/*
 * Describes one configured field: form and field ids, length, data type and format.
 */
namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    public interface IXRConfigFieldEntry
    {
        string FormId { get; }
        string FieldId { get; }
        int DataLength { get; }
        FieldDataType DataType { get; }
        string Format { get; }
    }
}
