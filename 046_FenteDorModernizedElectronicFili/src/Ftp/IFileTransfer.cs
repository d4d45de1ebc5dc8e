/*
 * Declares the COM-visible operations and settings that FileTransfer implements, exposing only
 * IStream and local-file transfers to COM clients.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace FenteDor.ModernizedElectronicFiling.Ftp
{
    /// <summary>
    /// As a dual interface it can be called through its vtable or by late binding through
    /// IDispatch.
    /// </summary>
    [ComVisible(true), Guid("F981497B-2472-4a7d-8109-E17C22E7A16B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileTransfer
    {
        string[] GetFileList(string remotePath);
        void DeleteRemote(string remotePath);
        void Download(string remotePath, IStream data);
        void Upload(IStream data, string remotePath);
        void DownloadFile(string remotePath, string localPath);
        void UploadFile(string localPath, string remotePath);


        int StatusCode { get; }
        string StatusDescription { get; }
        bool KeepConnection { get; set; }
        bool EnableSsl { get; set; }
        string UserId { get; set; }
        string Password { get; set; }
        string BaseUrl { get; set; }
        bool Testing { get; set; }
    }
}
