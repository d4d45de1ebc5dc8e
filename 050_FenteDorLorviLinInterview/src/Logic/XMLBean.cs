using System.Text;

namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Base of the interview's logic beans. A bean writes its answers as J-file lines in generateJ:
    /// one declaration line per form occurrence, then one data line per field.
    /// Line formats (this part's own, the J-file layout is named nowhere else):
    /// declaration "[form,occurrence,a,b]", data "form,occurrence,field,a,b=value".
    /// </summary>
    public class XMLBean
    {
        public XMLBean() { }

        /// <summary>The path names the bean's file in the interview folder (MainForm.DataDir).</summary>
        public XMLBean(string pFileName) { }

        /// <summary>Appends this bean's J-file lines; a bean with no lines of its own writes none.</summary>
        public virtual void generateJ(StringBuilder jText) { }

        protected string createDeclarationLine(int form, int occurrence, int a, int b)
        {
            return string.Format("[{0},{1},{2},{3}]", form, occurrence, a, b);
        }

        /// <summary>A null value writes an empty field, which blanks it.</summary>
        protected string createDataLine(int form, int occurrence, int field, int a, int b, string value)
        {
            return string.Format("{0},{1},{2},{3},{4}={5}", form, occurrence, field, a, b, strip(value, " "));
        }

        /// <summary>A code (upperCase) is written in capitals.</summary>
        protected void createDataLine(StringBuilder jText, int form, int occurrence, int field, int a, int b, string value, bool upperCase = false)
        {
            jText.AppendLine(createDataLine(form, occurrence, field, a, b, upperCase && value != null ? value.ToUpper() : value));
        }

        /// <summary>
        /// The first choice for true, the second (or nothing) for false: "12" gives "1"/"2", "X"
        /// gives "X"/"".
        /// </summary>
        protected string BoolToString(string choices, bool value)
        {
            if (value)
            {
                return choices.Substring(0, 1);
            }
            return choices.Length > 1 ? choices.Substring(1, 1) : string.Empty;
        }

        /// <summary>Replaces the line breaks a value may hold, which would end its J-file line.</summary>
        protected string strip(string value, string replacement)
        {
            return value == null ? string.Empty : value.Replace("\r\n", replacement).Replace("\n", replacement).Replace("\r", replacement);
        }

        /// <summary>Cuts a value to the field's length.</summary>
        protected string truncate(string value, int length)
        {
            return value != null && value.Length > length ? value.Substring(0, length) : value;
        }
    }
}
