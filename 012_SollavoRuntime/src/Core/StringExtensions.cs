using System;
using System.Security.Cryptography;
using System.Text;

namespace Sollavo.Core
{
    public static class StringExtensions
    {
        /// <summary>
        /// A Guid that stands for the text: the same text always gives the same Guid.
        /// </summary>
        public static Guid ToGuid(this string value)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }
        }
    }
}
