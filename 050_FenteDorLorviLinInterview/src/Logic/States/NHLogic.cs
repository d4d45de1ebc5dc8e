/*
 * Holds no interview fields: both constructors only reach the base, the directory one pointing it
 * at NH.xml, and generateJ appends nothing.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace FenteDor.LorviLin.Interview.Logic.States
{
    public class NHLogic : XMLBean
    {
        public const string FILE_NAME = "NH.xml";

        public NHLogic(string pDirectoryName)
            : base(Path.Combine(pDirectoryName, FILE_NAME))
        {
        }


        public NHLogic()
        {
        }


        public override void generateJ(StringBuilder jText)
        {
        }
    }
}
