/*
 * Exposes the concrete static calculation form held by an object.
 */
namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
    public interface IHasStaticCalcForm
    {
        StaticCalcForm CalcForm { get; }
    }
}
