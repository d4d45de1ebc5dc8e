/*
 * Splits a page content stream into commands, one call at a time. LoadNextCommand skips
 * whitespace, then collects operands into one reused list: numbers as double, names without their
 * slash, and string, array, hex and dictionary text as raw strings with their brackets kept. The
 * first bare token that neither is numeric nor starts with a delimiter is taken as the operator,
 * appended, and the list returned, so a returned list ends with its operator. All helpers read the
 * same StreamReader, so each call resumes where the last one stopped, and null comes back once the
 * stream ends before an operator.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Implements a parser for PDF Pages. (actually the "Content Stream" object of a page)
    /// This class is intentioned for use by the PdfPage class.
    /// </summary>
    internal class PdfPageParser
    {
        /// <summary>
        /// Shared by all helpers; every read advances it, so tokens are consumed in order across
        /// calls.
        /// </summary>
        private StreamReader sr;
        /// <summary>
        /// The PDF whitespace characters: NUL, tab, line feed, form feed, carriage return and
        /// space.
        /// </summary>
        private char[] PDFWhite = { '\0', '\x9', '\xA', '\xC', '\xD', ' ' };
        /// <summary>
        /// Only these characters end a bare token or start a bracketed one; others such as '&gt;',
        /// '{' or '%' are read as part of a bare token.
        /// </summary>
        private char[] PDFDelimiter = { '(', ')', '[', ']', '/', '<' };
        /// <summary>
        /// The list returned by LoadNextCommand; it is cleared at the start of every call, so a
        /// caller must copy it before asking for the next command.
        /// </summary>
        List<Object> l;

        public PdfPageParser(StreamReader streamReader)
        {
            sr = streamReader;
            l = new List<object>();
        }

        private char Peek()
        {
            return (char)sr.Peek();
        }

        private char Read()
        {
            return (char)sr.Read();
        }


        private bool eBlank(char ch)
        {
            foreach (char c in PDFWhite)
            {
                if (c == ch) return true;
            }

            return false;
        }

        private bool eEOL(char ch)
        {
            if (ch == '\n' || ch == '\r') return true;
            return false;
        }

        private bool eDelimiter(char ch)
        {
            foreach (char c in PDFDelimiter)
            {
                if ((byte)c == ch) return true;
            }

            return false;
        }

        /// <summary>
        /// A sign or dot counts as a number part, so any token starting with one is read by
        /// ReadNumber; Char.IsDigit also accepts non-ASCII digits.
        /// </summary>
        private bool eNumPart(char ch)
        {
            if (Char.IsDigit(ch)) return true;
            if (ch == '.') return true;
            if (ch == '+') return true;
            if (ch == '-') return true;

            return false;
        }

        /// <summary>
        /// Stops at end of stream or at the first non-whitespace character, leaving that character
        /// unread.
        /// </summary>
        private void SkipBlank()
        {
            while (!eEOF())
            {
                if (eBlank(Peek()))
                {
                    Read();
                }
                else
                {
                    break;
                }
            }
        }

        private bool eEOF()
        {
            return sr.EndOfStream;
        }

        /// <summary>
        /// Reads a bare token up to whitespace or a delimiter, used for operators and names; from
        /// "/F1 12 Tf" it yields "F1" after the slash and later "Tf".
        /// </summary>
        private string ReadString()
        {
            string retval = "";

            while (!eEOF())
            {
                char ch = Peek();

                if (eBlank(ch) || eDelimiter(ch))
                {
                    break;
                }
                retval += Read();
            }

            return retval;
        }

        private double ReadNumber()
        {
            string retval = "";
            while (!eEOF())
            {
                char ch = Peek();
                if (!eNumPart(ch))
                {
                    break;
                }

                retval += Read();
            }

            return Convert.ToDouble(retval, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the raw text of a literal string or an array, delimiters included. Parentheses
        /// are counted in depth, so "(a(b)c)" goes 1, 2, 1, 0 and ends at the last ')'.
        /// </summary>
        private string ReadStringText(char cStart)
        {
            char cEnd = cStart == '(' ? ')' : ']';
            string retval="";

            int depth = 0;

            while (!eEOF())
            {
                char ch = Peek();
                switch (ch)
                {
                    // A backslash and the character after it are copied as they are, so an escaped
                    // parenthesis leaves depth alone; a backslash as the last character throws.
                    case '\\':
                        retval+=Read();
                        if (eEOF())
                        {
                            throw new Exception("String finished too soon, at " + sr.BaseStream.Position);
                        }
                        retval += Read();
                        continue;
                    case '(':
                        // Nesting is counted by depth, so a ')' inside a nested pair does not
                        // end the string.
                        depth++;
                        break;
                    case ')':
                        depth--;
                        break;
                    // Inside parentheses a ']' is plain text, so "[(x]) 2]" is kept whole and only
                    // the final ']' ends the array.
                    case ']':
                        if (cEnd == ']')
                        {
                            if (depth > 0)
                            {
                                retval += Read();
                                if (!eEOF()) continue;
                                throw new Exception("String finished too soon, at " + sr.BaseStream.Position);
                            }
                        }
                        break;
                }
                retval += Read();
                // A ')' ends a literal string only at depth zero, while any ']' reaching this test
                // ends an array.
                if (ch == cEnd && (cEnd == ']' || depth == 0))
                {
                    break;
                }
            }

            return retval;
        }

        /// <summary>
        /// Reads a hex string or a dictionary by counting '&lt;' and '&gt;': "&lt;&lt; /A
        /// &lt;1F&gt; &gt;&gt;" goes 1, 2, 3, 2, 1, 0 and ends at the last '&gt;'. Parenthesized
        /// strings inside are passed to ReadStringText so their contents are not counted.
        /// </summary>
        private string ReadAngleText()
        {
            string retval = "";
            int depth = 0;
            while (!eEOF())
            {
                char ch = Peek();
                if (ch == '(')
                {
                    retval += ReadStringText(ch);
                    continue;
                }
                retval += Read();
                if (ch == '<') depth++;
                else if (ch == '>' && --depth <= 0) break;
            }
            return retval;
        }

        /// <summary>
        /// Returns the next command or null (if EOF found)
        /// </summary>
        public List<object> LoadNextCommand()
        {
            l.Clear();

            /* 
             * Caution: The use of string and number types are simplist here, 
             * because this will be parsed after the page is processed and rendered to the image
             */


            SkipBlank();

            while (!sr.EndOfStream)
            {
                if (eEOF()) break;

                char ch = Peek();

                // Numbers are tested first, so a token starting with '-', '+' or '.' is always
                // parsed as a number.
                if (eNumPart(ch))
                {
                    l.Add(ReadNumber());
                }
                else if (eDelimiter(ch))
                {
                    switch (ch)
                    {
                        case '('://String
                        case '['://Array
                            l.Add(ReadStringText(ch));
                            break;
                        case '<'://Hex string or dictionary
                            l.Add(ReadAngleText());
                            break;
                        case '/'://Dictionary entry
                            // With the slash dropped, a name is told apart from the operator only
                            // by coming before the last entry of the list.
                            Read();//Discard the '/' character
                            l.Add(ReadString());
                            break;
                        // A ')' or ']' at the start of a token has no opening partner and is
                        // rejected.
                        default:
                            throw new Exception("Error loading page commands");
                    }
                    
                }
                else
                {
                    // Anything else is the operator and ends the command; "1 0 0 1 50 700 cm"
                    // gives six doubles followed by "cm".
                    l.Add(ReadString());
                    return l;
                }

                SkipBlank();
            }

            
            // Reached when the stream ends before an operator; the operands gathered for this
            // command are not returned.
            return null;
        }

    }

    /// <summary>
    /// These three classes declare no members; the parser returns its tokens as plain string and
    /// double values.
    /// </summary>
    internal class PDFPageString
    {
    }

    internal class PDFPageCommand
    {
    }

    internal class PDFPageIdentifier
    {
    }
}
