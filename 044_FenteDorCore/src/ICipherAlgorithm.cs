/*
 * Contract for turning byte arrays into ciphertext and back again.
 */
using System.Security.Cryptography;

namespace FenteDor.Core
{
  
  public interface ICipherAlgorithm
  {

    byte[] EncryptToBytes(byte[] plainTextBytes);


    byte[] DecryptToBytes(byte[] cipherTextBytes);

  }

}
