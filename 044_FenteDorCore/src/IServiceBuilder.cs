/*
 * Factory contract; the covariant T lets a builder of a derived type stand in where a base type is
 * expected.
 */
namespace FenteDor.Core 
{

  public interface IServiceBuilder<out T>
  {
    T CreateInstance();
  }

}
