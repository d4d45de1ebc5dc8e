/*
 * Settings for starting a print job: job id, client id, culture, a Dcn string and an owned list of
 * print sets, turned into XML text by ToXml.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using System.IO;

namespace FenteDor.Taxes.Printing
{
    [Serializable()]
    public class PrintStartInfo
    {
        PrintSetList printSets = new PrintSetList();

        /// <summary>
        /// Copies the given sets into the list this instance owns; a null printSets makes AddRange
        /// throw.
        /// </summary>
        public PrintStartInfo(int clientId, CultureInfo cultureInfo, PrintSetList printSets, string dcn)
        {
            ClientId = clientId;
            CultureInfo = cultureInfo;
            PrintSets.AddRange(printSets);
            Dcn = dcn;
        }

        public PrintStartInfo()
        {
        }

        public Guid JobId { get; set; }
        public int ClientId { get; set; }
        [XmlIgnore()]
        public CultureInfo CultureInfo { get; set; }
        /// <summary>
        /// Carries the culture through XML in place of the ignored CultureInfo: the getter needs
        /// CultureInfo set, and the setter rebuilds it from a name such as "en-US".
        /// </summary>
        public string CultureName
        {
            get 
            { 
                return CultureInfo.Name; 
            }
            set 
            { 
                CultureInfo = new CultureInfo(value); 
            }
        }
        public string Dcn { get; set; }
        [XmlArrayItem("PrintSet")]
        [XmlArray("PrintSetList")]
        public PrintSetList PrintSets
        {
            get { return printSets; }
        }

        public string ToXml()
        {
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            MemoryStream stream = new MemoryStream();
            serializer.Serialize(stream, this);
            // Without rewinding, ReadToEnd would start after the written data and return an empty
            // string.
            stream.Position = 0;
            using (StreamReader rdr = new StreamReader(stream))
            {
                return rdr.ReadToEnd();
            }
        }
    }
}
