/*
 * Closes the generic string proxy over itself and StringValueCreator.
 */
namespace Sollavo.Core.Values.Proxy.Implementation.String
{
    public class StringValueProxy : OpenStringValueProxy<StringValueProxy, StringValueCreator>
    {
    }
}
