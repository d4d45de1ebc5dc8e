/*
 * Delegate that derives key bytes, sized by keySize, from a pass phrase, an iteration count and a
 * salt.
 */
namespace FenteDor.Core
{
  public delegate byte[] KeyProvider(string passPhrase, int keySize, int passwordIterations, byte[] saltValueBytes);
}
