/*
 * Error contracts exposed to COM under fixed GUIDs: an error with a level, a reference, an inner
 * error and named detail entries, plus COM-shaped collections of errors and details.
 */
using Sollavo.Etl.ComInterop;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sollavo.Etl
{
    [ComVisible(true)]
    [Guid("244C1615-C080-4DB6-B1AB-E4327D6637D7")]
    public interface IEtlError
    {
        string Error { get; }

        string Level { get; }

        IErrorReference Reference { get; }

        IEtlError InnerError { get; }

        void AddDetail(string name, string detail);

        /// <summary>
        /// Hidden from COM because a generic IEnumerable cannot be marshaled to COM clients.
        /// </summary>
        [ComVisible(false)]
        IEnumerable<IEtlErrorDetail> Detail { get; }

        [ComVisible(false)]
        IEnumerable<IEtlErrorDetail> GetAllDetail();
    }

    [ComVisible(true)]
    [Guid("20A1329B-903E-4FCB-A760-F04382E36BC5")]
    public interface IEtlErrorDetail
    {
        string Name { get; }

        string Text { get; }
    }
}

namespace Sollavo.Etl.ComInterop
{
    [ComVisible(true)]
    [Guid("C99565B8-74A2-42CB-AC3F-9844909CBD85")]
    public interface IEtlErrorCollection
    {
        [DispId(1)]
        int Count { get; }

        [DispId(2)]
        IEtlError this[int index] { get; }

        /// <summary>
        /// DispId -4 marks the standard new-enum member, which lets COM clients such as script For
        /// Each loops enumerate the collection.
        /// </summary>
        [DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
    }

    [ComVisible(true)]
    [Guid("DE2CEB15-4E9E-455C-BC8E-EDA467543436")]
    public interface IComEtlErrorDetailCollection
    {
        int Count { get; }

        IEtlErrorDetail this[int index] { get; }

        System.Collections.IEnumerator GetEnumerator();
    }
}
