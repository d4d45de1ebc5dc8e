/*
 * Named source that supplies the value for a given token.
 */
namespace FenteDor.Core
{
  
  public interface ITokenValueProvider
  {
    string Name { get; }
    object GetValue(IToken token);
  }

}
