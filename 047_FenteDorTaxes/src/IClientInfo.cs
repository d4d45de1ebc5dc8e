/*
 * Read-only client details: numeric id, two Efin values, name, user name and phone number.
 */
using System.Xml.Serialization;
using FenteDor.Core;

namespace FenteDor.Taxes
{
    public interface IClientInfo
    {
        int ClientId { get; }

        Efin Efin { get; }

        Efin TransmitterEfin { get; }

        string Name { get; }

        string UserName { get; }

        string PhoneNumber { get; }
    }
}
