/*
 * Declares storage that saves and loads raw byte arrays by name and can list every stored name.
 */
using System.Collections.Generic;

namespace Sollavo.Runtime.Structure.Letter.StoredItem
{
    public interface ILetterStorage
    {
        byte[] Load(string name);

        void Save(string name, byte[] data);

        IEnumerable<string> GetNames();
    }
}
