using System;
using System.Collections.Generic;
using System.Resources;

namespace WebServiceComms
{
  public class CommUtil
  {
    private CommUtil() { }

    /// <summary>
    /// Returns one GUID per EFile entry of the bundle, in manifest order.
    /// </summary>
    public static List<Guid> GetAllAckableGuids(TransmissionManifestReturnBundle oReturn)
    {
      List<Guid> lstGuids = new List<Guid>();

      foreach (TransmissionManifestReturnBundleEFile oItem in oReturn.EFile)
      {
        // Throws if ClientEfileId is not a valid GUID string.
        lstGuids.Add(oItem.EFileGUIDasGUID);
      }

      return lstGuids;
    }

    public static Version GetFileVersion(TransmissionManifestReturnBundleEFile oEFile, string sItem)
    {
      bool bSpecified;
      return GetFileVersion(oEFile, sItem, out bSpecified);
    }
    public static Version GetFileVersion(TransmissionManifestReturnBundleEFile oEFile, string sItem, out bool bSpecified)
    {
      bSpecified = false;
      // Returned as 0.0 with bSpecified false when no File entry matches sItem; matching ignores
      // case and stops at the first hit.
      Version oVer = new Version("0.0");
      
      foreach (TransmissionManifestReturnBundleEFileVersion oVersion in oEFile.VersionData)
      {
        if (oVersion.Version.Length > 0)
        {
          // For IndirectLoad dlls, the version number cound be (0), to keep this from blowing up, I replace this string
          // with .0 on direct managed dlls the version number will alway read (0.0) and will not need to be modified
          if (oVersion.Type == VersionDataType.File && oVersion.Name.Equals(sItem, StringComparison.OrdinalIgnoreCase))
          {
            if (oVersion.Version.Contains("."))
            {
              oVer = new Version(oVersion.Version);
            }
            else
            {
              // A version with no dot, such as "3", gets ".0" appended because Version needs at
              // least major and minor parts.
              oVer = new Version(oVersion.Version + ".0");
            }
            bSpecified = true;
            break;
          }
        }
      }

      return oVer;
    }
  }
}
