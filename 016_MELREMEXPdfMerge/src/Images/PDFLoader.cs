/*
 * Parses a PDF held in a byte array into object trees that are registered on a PdfImageReader.
 * LoadDocument resets the shared parse state and runs PDFLexicalAnalisys. That method is a
 * byte-by-byte state machine that cuts the input into atoms (numbers, names, literal and hex
 * strings, delimiters, keywords, comments and stream bodies) and passes each one to EmiteAtom.
 * EmiteAtom builds objects from those atoms. It uses the Container field and each open container's
 * Tag list as a stack of unfinished dictionaries, arrays and indirect objects, and rootList for
 * top-level atoms. Indirect objects are looked up or created through the reader, so an 'n g R'
 * read before 'n g obj' ends up as the same object. Cross-reference table entries are skipped, and
 * a dictionary left first in rootList when a %EOF comment arrives is added to PdfTrailers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MELREMEX.PdfMerge;

namespace MELREMEX.PdfMerge.Images
{
    class PDFLoader
    {
        /// <summary>
        /// The member order must match PDFKeyWordsStr, because eKeyWord returns an index into that
        /// array and the lexer casts it straight to this enum.
        /// </summary>
        enum PDFKeyWords
        {
            _endstream_, _stream_, _null_, _true_, _false_, _endobj_, _obj_,
            _trailer_, _startxref_, _xref_, _R_
        }
        /// <summary>
        /// WhiteChars is the idle state between atoms; every other state goes back to WhiteChars
        /// once its atom has been released.
        /// </summary>
        enum PDFReadState
        {
            WhiteChars, Comment, Numeric, Name, StringLiteral, StringHex, Delimiter,
            Stream, KeyWord
        }
        /// <summary>
        /// Bytes that eBlank treats as whitespace; they separate atoms and are dropped from hex
        /// strings.
        /// </summary>
        byte[] PDFWhite = new byte[]{0, 9, 10, 12, 13/*CR*/, 32};
        /// <summary>
        /// Because '%' is in this list, a number or a name also ends where a comment begins.
        /// </summary>
        private byte[] PDFDelimiter = new byte[] { (byte)'(', (byte)')', (byte)'[', (byte)']', (byte)'/', (byte)'<', (byte)'>', (byte)'%'};
        /// <summary>
        /// Prefix matching takes the first hit in this order, and the index found is cast to
        /// PDFKeyWords, so both lists must stay aligned.
        /// </summary>
        private string[] PDFKeyWordsStr = new string[] { "endstream", "stream", "null", "true", "false", "endobj", "obj",
          "trailer", "startxref", "xref", "R" };

        /// <summary>
        /// Byte forms of PDFKeyWordsStr, built once in the constructor so that matching compares
        /// raw buffer bytes.
        /// </summary>
        byte[][] PDFKeyWordsSB;

        /// <summary>
        /// Set when the current atom is complete; the release step in the same pass then emits the
        /// atom and clears the flag.
        /// </summary>
        private bool PDFReadStateOK;

        /// <summary>
        /// The whole input; parsing starts at bufferPos, and the byte there must be '%'.
        /// </summary>
        byte[] buffer;
        int bufferPos;
        /// <summary>
        /// Current read offset; it is also the offset reported in the exception message that
        /// LoadDocument builds.
        /// </summary>
        int iPos;
        /// <summary>
        /// Number of bytes to advance after the current pass. A value of 0 leaves iPos on the same
        /// byte so it is read again in the WhiteChars state, which is what happens to the byte that
        /// ends a number or a name.
        /// </summary>
        int iReadLen;
        /// <summary>
        /// Offset where the current atom's content starts; for strings, hex strings, comments and
        /// streams this lies past the opening delimiter or keyword.
        /// </summary>
        int iAtomStart;
        /// <summary>
        /// Index of the keyword matched last, passed to EmiteAtom for KeyWord atoms.
        /// </summary>
        int iListIndex;
        /// <summary>
        /// Nesting depth of unescaped '(' inside a literal string; at 0 the next unescaped ')'
        /// closes the string.
        /// </summary>
        int iLiteralDepth;
        /// <summary>
        /// True right after a backslash inside a literal string, so the next byte is taken as data.
        /// </summary>
        bool bLiteralEscape;

        /// <summary>
        /// Receives indirect objects and trailers; set by LoadDocument.
        /// </summary>
        PdfImageReader pdf;
        /// <summary>
        /// Innermost open dictionary, array or indirect object; its Tag holds a
        /// List&lt;PDFObject&gt; of the children read so far. Null means atoms go to rootList.
        /// </summary>
        PDFObject Container = null;

        /// <summary>
        /// Only CrossRefTable changes how atoms are handled; Body, Trailer and Header all take the
        /// normal path in EmiteAtom.
        /// </summary>
        enum EmiteAtomState
        {
            Header, Body, CrossRefTable, Trailer
        };
        EmiteAtomState emiteAtomState;

        /// <summary>
        /// Atoms at top level, outside any container, such as the two numbers before 'obj' or a
        /// trailer dictionary.
        /// </summary>
        List<PDFObject> rootList = null;

        /// <summary>
        /// The buffer is kept by reference, not copied.
        /// </summary>
        public PDFLoader(byte[] buf, int bufPos)
        {

            buffer = buf;
            bufferPos = bufPos;

            PDFKeyWordsSB = new byte[PDFKeyWordsStr.Length][];
            for (int i = 0; i < PDFKeyWordsStr.Length; i++)
            {
                PDFKeyWordsSB[i] = PDFUtils.GetBytes(PDFKeyWordsStr[i]);
            }
        }

        /// <summary>
        /// Resets the container, rootList and cross-reference state so the loader can be reused,
        /// then lexes the whole buffer. Any failure is rethrown as a new Exception whose message
        /// adds the offset reached and which holds the first exception as its inner exception; this
        /// happens only after DBGCloseFiles has run.
        /// </summary>
        public void LoadDocument(PdfImageReader pdfDocument)
        {
            pdf = pdfDocument;
            Container =null;

            rootList = new List<PDFObject>();
            emiteAtomState = EmiteAtomState.Body;
            Exception Exc = null;


            iPos = bufferPos;
            DBGOpenFiles();

            try
            {
                PDFLexicalAnalisys();
            }
            catch (Exception Exc1)
            {
                Exc = new Exception(Exc1.Message + "\r\nPDF Offset:" + iPos.ToString(), Exc1);
            }
            DBGCloseFiles();

            if (Exc != null)
                throw Exc;
        }

        #region ***  Delimiting Methods  ***
        private bool eBlank(byte ch)
        {
            foreach (byte wch in PDFWhite)
                if (wch == ch) return true;
            return false;
        }
        private bool eEOL(byte ch)
        {
            if (ch == 10 || ch == 13)
                return true;
            return false;
        }
        /// <summary>
        /// True when the bytes at the offset equal the keyword. At least one byte must follow the
        /// keyword: in a 10-byte buffer, 'obj' at offset 7 gives 7+3 &gt;= 10 and the test fails,
        /// so a keyword that ends exactly at the end of the buffer is not recognized.
        /// </summary>
        private bool bStartsWith(ref byte[] strToSearch, int PdfFileStartOffset)
        {
            if (PdfFileStartOffset + strToSearch.Length >= buffer.Length)
                return false;

            for (int i = 0; i < strToSearch.Length; i++)
            {
                if (strToSearch[i] != buffer[PdfFileStartOffset + i])
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the index of the first keyword, in table order, that is a prefix of the buffer
        /// at the offset, or -1 if none is. The byte after the match is not checked.
        /// </summary>
        private int eKeyWord(int PdfFileStartOffset)
        {

            for (int i = 0; i < PDFKeyWordsSB.Length; i++)
            {
                if (bStartsWith(ref PDFKeyWordsSB[i], PdfFileStartOffset))
                    return i;
            }
            return -1;
        }
        private bool eDelimiter(byte ch)
        {
            foreach (byte wch in PDFDelimiter)
                if (wch == ch) return true;
            return false;
        }
        /// <summary>
        /// A lone sign or dot is enough to start a Numeric atom.
        /// </summary>
        private bool eNumPart(byte ch)
        {
            if (Char.IsDigit((char)ch) || ch == '.' || ch == '+' || ch == '-')
                return true;
            return false;
        }
        #endregion

        /// <summary>
        /// Each pass of the loop runs a delimiting step, which consumes bytes until the current
        /// atom is complete, and a release step, which hands the finished atom to EmiteAtom and
        /// returns to WhiteChars. A pass that finishes an atom on its terminating byte sets
        /// iReadLen to 0, so that byte is read again in the next pass. Reaching the end of the
        /// buffer forces the release of any pending atom, and the next pass, which reads nothing,
        /// returns.
        /// </summary>
        public void PDFLexicalAnalisys()
        {
            PDFReadStateOK = false;

            PDFReadState state = PDFReadState.WhiteChars;

            iPos = bufferPos;

            if (buffer == null || iPos <0 || iPos >= buffer.Length) {
                throw new Exception("Buffer or index passed are invalid");
            }
            // The input must start with a comment, such as the PDF header line.
            if (buffer[iPos] != '%')
            {
                throw new Exception("PdfMerge file could not be parsed because it is not in correct format");
            }
            // Find the first 'obj' keyword, then walk back from it to the position just after the
            // last byte that is neither printable nor whitespace, so that a binary header comment
            // is skipped. If no such byte exists, lexing starts at the initial '%'.
            int i = 0;
            for (i = iPos; i < buffer.Length; i++)
                if (PDFKeyWords._obj_ == (PDFKeyWords)eKeyWord(i))
                    break;
            while (i > iPos)
            {
                // Bytes above 0x80 or below 0x20 count, unless they are whitespace. For a header
                // line that ends in high bytes, followed by a newline and '1 0 obj', lexing begins
                // at that newline.
                if ((buffer[i - 1] > 0x80 || buffer[i - 1] < 0x20) && eBlank(buffer[i - 1]) == false)
                {
                    iPos = i;
                    break;
                }
                i--;
            }

            // ReadNothing records that the previous pass advanced 0 bytes. Two such passes in a
            // row mean no progress, and at the end of the buffer this flag ends the loop after the
            // forced release.
            bool ReadNothing = false;
            int DelimiterLength = 0;

            while (true)
            {

                // At the end of the buffer the pending atom is released as it stands.
                bool bStart = (iPos >= buffer.Length) ? true : false;

                if (ReadNothing && bStart) return;

                if (bStart)
                    PDFReadStateOK = true;

                iReadLen = 0;

                if (!PDFReadStateOK)
                {
                    switch (state)
                    {
                        case PDFReadState.WhiteChars:

                            if (eBlank(buffer[iPos]))
                            {
                                iReadLen = 1;
                                break;
                            }

                            // A number starts here; the byte that later ends it is not consumed.
                            if (eNumPart(buffer[iPos]))
                            {
                                state = PDFReadState.Numeric;

                                iAtomStart = iPos;
                                iReadLen = 1;
                                break;
                            }

                            // '/', '[', ']' and ')' are released at once as 1-byte delimiters, and
                            // a doubled '<<' or '>>' as one 2-byte delimiter. A lone '<' opens a
                            // hex string, and '(' and '%' open a literal string and a comment;
                            // these continue over the following passes.
                            if (eDelimiter(buffer[iPos]))
                            {
                                state = PDFReadState.Delimiter;
                                PDFReadStateOK = true;
                                iAtomStart = iPos;
                                DelimiterLength = 1;

                                iReadLen = 1;

                                switch ((char)buffer[iPos])
                                {
                                    case '<':
                                    case '>':

                                        // A lone '>' stays a 1-byte delimiter, which EmiteAtom
                                        // treats the same as '>>'.
                                        if (iPos + 1 < buffer.Length && buffer[iPos] == buffer[iPos + 1])
                                        {
                                            iReadLen = 2;
                                            DelimiterLength = 2;
                                        }

                                        if (iReadLen == 1 && buffer[iPos] == '<')
                                        {
                                            state = PDFReadState.StringHex;
                                            PDFReadStateOK = false;
                                            iAtomStart = iPos + 1;
                                        }

                                        break;

                                    case '(':
                                        state = PDFReadState.StringLiteral;
                                        iAtomStart = iPos + 1;
                                        iLiteralDepth = 0;
                                        bLiteralEscape = false;
                                        PDFReadStateOK = false;
                                        break;

                                    case '%':
                                        state = PDFReadState.Comment;
                                        iAtomStart = iPos + 1;
                                        PDFReadStateOK = false;
                                        break;
                                }
                                break;
                            }

                            // Any other byte starts a keyword or a name. A keyword directly after
                            // '/' is read as a name, so '/R' and '/null' stay names.
                            iListIndex = eKeyWord(iPos);

                            iAtomStart = iPos;
                            iReadLen = 1;

                            if (iListIndex >= 0 && buffer[iPos - 1] != '/')
                            {
                                iReadLen = PDFKeyWordsSB[iListIndex].Length;

                                switch((PDFKeyWords) iListIndex)
                                {
                                    // The stream data is located in the next pass, starting after
                                    // the keyword; iReadLen skips the word 'stream' itself.
                                    case PDFKeyWords._stream_:

                                        state = PDFReadState.Stream;

                                        // Calculates StreamStart position
                                        iAtomStart = iPos + iReadLen;

                                        break;

                                    // Every other keyword is released in this same pass, and
                                    // iReadLen skips its bytes.
                                    default:
                                        DelimiterLength = iReadLen;
                                        PDFReadStateOK = true;
                                        state = PDFReadState.KeyWord;
                                        break;
                                }

                            }
                            else
                            {
                                // A name runs from this byte up to the next whitespace or
                                // delimiter.
                                state = PDFReadState.Name;
                            }

                            break;

                        // The comment text leaves out the leading '%' and stops before the
                        // end-of-line byte, which is then read again as whitespace. On the last
                        // byte of the buffer, that byte is included and iPos is moved to the end.
                        case PDFReadState.Comment:
                            if (eEOL(buffer[iPos]) || iPos + 1 == buffer.Length)
                            {
                                PDFReadStateOK = true;
                                DelimiterLength = iPos - iAtomStart;
                                if (iPos + 1 == buffer.Length)
                                {
                                    DelimiterLength++;
                                    iPos++;
                                }
                            }
                            else
                                iReadLen = 1;

                            break;

                        // Example: for '12 ', the pass at the space sets DelimiterLength to 2,
                        // releases '12' and reads the space again as whitespace.
                        case PDFReadState.Numeric:

                            if (eNumPart(buffer[iPos]))
                            {
                                iReadLen = 1;
                            }
                            else
                            {
                                // Any other byte, such as a letter right after digits, drops the
                                // digits read so far without emitting an atom, and that byte is
                                // read again in WhiteChars.
                                if (eBlank(buffer[iPos]) || eDelimiter(buffer[iPos]))
                                {
                                    DelimiterLength = iPos - iAtomStart;
                                    PDFReadStateOK = true;
                                }
                                else
                                    state = PDFReadState.WhiteChars;
                            }

                            break;

                        case PDFReadState.Name:

                            if (eBlank(buffer[iPos]) || eDelimiter(buffer[iPos]))
                            {
                                DelimiterLength = iPos - iAtomStart;
                                PDFReadStateOK = true;
                            }
                            else
                                iReadLen = 1;

                            break;

                        // The hex string ends at '>', which is consumed; its length excludes both
                        // angle brackets.
                        case PDFReadState.StringHex:

                            if (buffer[iPos] == '>')
                            {
                                DelimiterLength = iPos - iAtomStart;

                                PDFReadStateOK = true;
                            }
                            iReadLen = 1;
                            break;

                        case PDFReadState.StringLiteral:

                            // A byte after a backslash is escaped; unescaped nested parentheses
                            // are counted, so the unescaped ')' at depth zero ends the string.
                            if (bLiteralEscape)
                                bLiteralEscape = false;
                            else if (buffer[iPos] == '\\')
                                bLiteralEscape = true;
                            else if (buffer[iPos] == '(')
                                iLiteralDepth++;
                            else if (buffer[iPos] == ')')
                            {
                                // Example: in '(a(b)c)' the inner pair moves the depth to 1 and
                                // back to 0, and the final ')' gives DelimiterLength 5 for
                                // 'a(b)c'.
                                if (iLiteralDepth == 0)
                                {
                                    DelimiterLength = iPos - iAtomStart;

                                    PDFReadStateOK = true;
                                }
                                else
                                    iLiteralDepth--;
                            }
                            iReadLen = 1;
                            break;

                        // Skip to the byte after the first line feed, so both CR LF and LF after
                        // 'stream' are left out of the data.
                        case PDFReadState.Stream:

                            while (iPos < buffer.Length)
                                if (buffer[iPos] == '\n')
                                {
                                    iPos++;
                                    break;
                                }
                                else
                                    iPos++;


                            iAtomStart = iPos;

                            int iLenght = -1;

                            // An 'endstream' counts only when it is followed, after whitespace, by
                            // 'endobj'; otherwise scanning continues and those bytes stay part of
                            // the data. The length is measured up to 'endstream', so any
                            // end-of-line before it is included.
                            while (iPos < buffer.Length)
                            {

                                if (bStartsWith(ref PDFKeyWordsSB[(int)PDFKeyWords._endstream_], iPos))
                                {
                                    iLenght = iPos - iAtomStart;

                                    iPos += "endstream".Length;

                                    while (iPos < buffer.Length && eBlank(buffer[iPos]))
                                    {
                                        iPos++;
                                    }

                                    if (iPos >= buffer.Length)
                                        throw new Exception("EOF found after [endstream]");

                                    if (bStartsWith(ref PDFKeyWordsSB[(int)PDFKeyWords._endobj_], iPos))
                                        break;

                                    iLenght = -1;
                                }

                                iPos++;
                            }

                            if (iLenght == -1) throw new Exception("endobj keyword expected after endstream keyword");

                            // iReadLen stays 0 because iPos already sits on 'endobj', which the
                            // next pass reads as a keyword.
                            DelimiterLength = iLenght;

                            PDFReadStateOK = true;

                            break;

                        default:
                            throw new Exception("Undefined state at ATOM Delimiting");
                    }
                }

                if (PDFReadStateOK)
                {
                    switch (state)
                    {
                        case PDFReadState.WhiteChars:
                            break;

                        case PDFReadState.KeyWord:
                        case PDFReadState.Comment:
                        case PDFReadState.Numeric:
                        case PDFReadState.Name:
                        case PDFReadState.StringLiteral:
                        case PDFReadState.Delimiter:
                        case PDFReadState.Stream:

                            // Keyword atoms carry their index; all other atoms pass _null_ as a
                            // placeholder and point into the shared buffer.
                            EmiteAtom(state,
                                (state == PDFReadState.KeyWord) ? (PDFKeyWords) iListIndex : PDFKeyWords._null_,
                                ref buffer, iAtomStart, DelimiterLength);
                            break;

                        // Whitespace is removed and an odd digit count is padded with '0', so '<A
                        // 1B>' becomes 'A1B0'. The atom is passed as a new array that starts at 0,
                        // while iAtomStart still gives its place in the buffer.
                        case PDFReadState.StringHex:
                            List<byte> HexData = new List<byte>();
                            for (int j = iAtomStart; j - iAtomStart < DelimiterLength; j++)
                            {
                                if (!eBlank(buffer[j]))
                                    HexData.Add(buffer[j]);
                            }
                            if (HexData.Count % 2 != 0)
                                HexData.Add((byte)'0');

                            byte[] Hex = new byte[HexData.Count];
                            HexData.CopyTo(Hex);

                            EmiteAtom(PDFReadState.StringHex, PDFKeyWords._null_,
                                ref Hex, iAtomStart, Hex.Length);
                            break;

                        default:
                            throw new Exception("Undefined state at ATOM Release");
                    }
                    PDFReadStateOK = false;
                    state = PDFReadState.WhiteChars;
                }

                // Two passes in a row that read 0 bytes would repeat forever, so the second one
                // throws.
                iPos += iReadLen;
                if (iReadLen < 0 || (iReadLen == 0 && ReadNothing))
                    throw new Exception("Parser entered into an infinite loop");

                ReadNothing = (iReadLen == 0) ? true : false;
            }
        }

        void DBGOpenFiles()
        {
        }
        void DBGCloseFiles()
        {
        }



        /// <summary>
        /// Turns one atom into objects on the current list, which is the open Container's Tag list,
        /// or rootList at top level. Closing delimiters and 'endobj' move the children into their
        /// container and set Container back to its parent. dataOffset and dataLength index into
        /// dataBlock, which is the shared buffer except for hex strings.
        /// </summary>
        int EmiteAtom(PDFReadState AtomType, PDFKeyWords KeyWordIndex, ref byte[] dataBlock, int dataOffset, int dataLength)
        {
            int i;
            string s;
            PDFObject Atom;

            List<PDFObject> ActualList = null;
            if (Container != null) {
                ActualList = (List<PDFObject>)Container.Tag;
            } else {
                ActualList = rootList;
            }

            #region ["CrossTable" and "Trailer" processing]

            // Inside a cross-reference table all atoms are ignored until 'trailer', or a comment
            // reading %EOF, changes the state.
            if (emiteAtomState == EmiteAtomState.CrossRefTable)
            {
                if (AtomType == PDFReadState.KeyWord && KeyWordIndex == PDFKeyWords._trailer_)
                {
                    emiteAtomState = EmiteAtomState.Trailer;
                }
                else if (AtomType == PDFReadState.Comment)
                {
                    s = PDFUtils.GetString(dataBlock, dataOffset, dataLength);
                    s = s.Trim();         // Remove white chars left and right
                    if (s.Equals("%EOF"))
                    {
                        emiteAtomState = EmiteAtomState.Body;
                    }
                }
            }



            #endregion

            #region [Normal processing]

            else
            {
                try {

                    switch (AtomType)
                    {
                        // When the trimmed comment equals %EOF, a dictionary left first in
                        // rootList is taken as a trailer, and rootList is emptied.
                        case PDFReadState.Comment:
                            s = PDFUtils.GetString(dataBlock, dataOffset, dataLength);
                            s = s.Trim();         // Remove white chars left and right
                            if (s.Equals("%EOF"))
                            {
                                emiteAtomState = EmiteAtomState.Body;

                                if (rootList.Count > 0)
                                {
                                    Atom = rootList[0]; // Must be a dictionary
                                    rootList.Clear();
                                    if (Atom.Type == PDFObjectType.Dictionary)
                                        pdf.PdfTrailers.Add((PDFDictionary)Atom);
                                }
                            }
                            break;

                        case PDFReadState.Delimiter:

                            switch ((char)dataBlock[dataOffset])
                            {
                                // The name object is created empty; the Name atom that follows
                                // fills in its value.
                                case '/':
                                    Atom = new PDFName();
                                    Atom.Parent = Container;
                                    Atom.Owner = pdf;
                                    ActualList.Add(Atom);
                                    break;

                                // '<<' opens a dictionary that becomes the Container; its children
                                // collect in its Tag list until '>>'.
                                case '<':
                                    Atom = new PDFDictionary();
                                    Atom.Parent = Container;
                                    Atom.Owner = pdf;
                                    Atom.Tag = new List<PDFObject>();
                                    ActualList.Add(Atom);

                                    Container = Atom;
                                    break;

                                // The children must alternate name and value: for '<< /Type /Page
                                // >>' the list holds two names and gives the single entry Type to
                                // Page. After the pairs are stored, the Tag lists are dropped and
                                // Container returns to the parent, whose list already holds this
                                // dictionary.
                                case '>':
                                    if (ActualList.Count % 2 != 0)
                                        throw new Exception("Invalid Dictionary list, even number of objects expected");

                                    if (Container == null || Container.Type != PDFObjectType.Dictionary)
                                        throw new Exception("Dictionary end delimiter [>>] not expected");

                                    for (i = 0; i < ActualList.Count; i += 2)
                                    {
                                        PDFObject obj = ActualList[i];
                                        PDFObject vobj = ActualList[i + 1];
                                        if (obj.Type != PDFObjectType.Name)
                                            throw new Exception("Dictionary pair " + (i / 2).ToString() + " should start with a Name object");

                                        ((PDFDictionary)Container)[(PDFName)obj] = vobj;
                                        obj.Tag = null;
                                        vobj.Tag = null;
                                    }
                                    Container.Tag = null;
                                    Container = Container.Parent;
                                    break;

                                // The array becomes the Container until ']', which moves its
                                // collected children into it in reading order.
                                case '[':
                                    Atom = new PDFArray();
                                    Atom.Parent = Container;
                                    Atom.Owner = pdf;
                                    Atom.Tag = new List<PDFObject>();
                                    ActualList.Add(Atom);

                                    Container = Atom;
                                    break;

                                case ']':
                                    if (!(Container is PDFArray))
                                        throw new Exception("Array end delimiter []] not expected");

                                    foreach (PDFObject obj in ActualList)
                                    {
                                        ((PDFArray)Container).Add(obj);
                                        obj.Tag = null;
                                    }
                                    Container.Tag = null;
                                    Container = Container.Parent;
                                    break;
                            }
                            break;


                        // The last item on the list must be a PDFName, and its Value is set to
                        // this text, so '/Type' gives a name whose value is Type.
                        case PDFReadState.Name:
                            s = PDFUtils.GetString(dataBlock, dataOffset, dataLength);

                            if (ActualList.Count == 0)
                                throw new Exception("Name object expected at the end of list [" + s + "]");

                            Atom = ActualList[ActualList.Count - 1];
                            if (Atom.Type != PDFObjectType.Name)
                                throw new Exception("Name object expected at the end of list [" + s + "]");

                            ((PDFName)Atom).Value = s;
                            break;

                        // Parsed with the invariant culture, so '.' is the decimal separator:
                        // '-.5' gives -0.5, and text such as '1.2.3' throws.
                        case PDFReadState.Numeric:
                            s = PDFUtils.GetString(dataBlock, dataOffset, dataLength);

                            double Value = 0;
                            try
                            {
                                Value = Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                throw new Exception("Double value expected, but found [" + s + "]");
                            }
                            Atom = new PDFNumeric(Value);
                            Atom.Parent = Container;
                            Atom.Owner = pdf;
                            ActualList.Add(Atom);
                            break;

                        // MarkStart records the offset just after '<' in the buffer, while the
                        // data comes from the padded digit array, read from index 0.
                        case PDFReadState.StringHex:
                            Atom = new PDFHexData();       // It is not a mistake
                            ((PDFHexData)Atom).MarkStart = dataOffset;

                            Atom.LoadDataFrom(dataBlock, 0, dataLength);
                            Atom.Parent = Container;
                            Atom.Owner = pdf;
                            ActualList.Add(Atom);
                            break;

                        // The raw bytes between the outer parentheses are passed on, with
                        // backslash escapes still in them.
                        case PDFReadState.StringLiteral:
                            Atom = new PDFString();
                            Atom.LoadDataFrom(dataBlock, dataOffset, dataLength);
                            Atom.Parent = Container;
                            Atom.Owner = pdf;
                            ActualList.Add(Atom);
                            break;

                        // The stream's dictionary must be the first item on the list. The stream
                        // then replaces everything on the list, so 'endobj' finds exactly one
                        // object.
                        case PDFReadState.Stream:
                            if (ActualList.Count <= 0 || !(ActualList[0] is PDFDictionary))
                                throw new Exception("Dictionary for the stream not found or sintax error on dictionary");

                            Atom = new PDFStream();

                            Atom.Parent = Container;
                            Atom.Owner = pdf;

                            ((PDFStream)Atom).Properties = (PDFDictionary)ActualList[0];
                            Atom.LoadDataFrom(dataBlock, dataOffset, dataLength);

                            ActualList.Clear();
                            ActualList.Add(Atom);
                            break;

                        case PDFReadState.KeyWord:
                            switch (KeyWordIndex)
                            {
                                case PDFKeyWords._true_:
                                case PDFKeyWords._false_:
                                    Atom = new PDFBoolean((PDFKeyWords._true_ == KeyWordIndex) ? true : false);
                                    Atom.Parent = Container;
                                    Atom.Owner = pdf;
                                    ActualList.Add(Atom);
                                    break;

                                case PDFKeyWords._null_:
                                    Atom = new PDFNull();
                                    Atom.Parent = Container;
                                    Atom.Owner = pdf;
                                    ActualList.Add(Atom);
                                    break;

                                // '12 0 obj' needs exactly the two numbers 12 and 0 on the list,
                                // truncated to int. An object already created by an earlier '12 0
                                // R' is reused and filled in; otherwise a new one is registered on
                                // the reader. It then becomes the Container, with a fresh child
                                // list.
                                case PDFKeyWords._obj_:
                                    if (ActualList.Count != 2 || !(ActualList[0] is PDFNumeric) || !(ActualList[1] is PDFNumeric))
                                        throw new Exception("Indirect object ID or Generation are not present or sintax error");

                                    int iObj = (int)((PDFNumeric)ActualList[0]).Value;
                                    int iGen = (int)((PDFNumeric)ActualList[1]).Value;

                                    Atom = pdf.GetPdfObject(iObj, iGen);
                                    if (Atom == null)
                                    {
                                        Atom = new PDFIndirectObject(iObj, iGen);
                                        Atom.Owner = pdf;
                                        pdf.PdfObjects.Add((PDFIndirectObject)Atom);
                                    }

                                    Atom.Parent = null;
                                    Atom.Owner = pdf;
                                    Atom.Tag = new List<PDFObject>();
                                    ActualList.Clear();
                                    Container = Atom;
                                    break;

                                // The single child becomes the inner object, after which parsing
                                // returns to top level and rootList is emptied.
                                case PDFKeyWords._endobj_:
                                    if (ActualList.Count != 1)
                                        throw new Exception("Indirect objects can have only one object inside");

                                    if (!(Container is PDFIndirectObject))
                                        throw new Exception("Keyword [endobj] not expected");

                                    Container.Tag = null;
                                    Container.Parent = null;
                                    ((PDFIndirectObject)Container).InnerPDFObject = ActualList[0];

                                    // Indirect object was done now, so Container is null
                                    Container = null;
                                    rootList.Clear();
                                    break;

                                // '5 0 R' removes 5 and 0 from the end of the list and appends the
                                // indirect object for that pair. If 'obj' for the pair has not
                                // been read yet, a placeholder is registered.
                                case PDFKeyWords._R_:       // Postscript keyword, for "referenced"
                                    if (ActualList.Count < 2 || !(ActualList[ActualList.Count - 2] is PDFNumeric) || !(ActualList[ActualList.Count - 1] is PDFNumeric))
                                        throw new Exception("Reference object ID or Generation are not present or sintax error");

                                    int oid = (int)((PDFNumeric)ActualList[ActualList.Count - 2]).Value;
                                    int gen = (int)((PDFNumeric)ActualList[ActualList.Count - 1]).Value;

                                    ActualList.RemoveAt(ActualList.Count - 1);
                                    ActualList.RemoveAt(ActualList.Count - 1);

                                    Atom = pdf.GetPdfObject(oid, gen);
                                    if (Atom == null)
                                    {
                                        Atom = new PDFIndirectObject(oid, gen);
                                        pdf.PdfObjects.Add((PDFIndirectObject)Atom);
                                        Atom.Parent = null;
                                        Atom.Owner = pdf;
                                        Atom.Tag = new List<PDFObject>();
                                    }

                                    ActualList.Add(Atom);
                                    break;

                                // 'startxref' only switches to the Trailer state; the offset that
                                // follows is added to rootList as a number.
                                case PDFKeyWords._startxref_:
                                    emiteAtomState = EmiteAtomState.Trailer;
                                    break;

                                // The table entries that follow are skipped by the CrossRefTable
                                // branch above, and any unfinished top-level atoms are dropped.
                                case PDFKeyWords._xref_:
                                    Container = null;
                                    rootList.Clear();
                                    emiteAtomState = EmiteAtomState.CrossRefTable;
                                    break;

                                // rootList is emptied so that the trailer dictionary becomes its
                                // first item.
                                case PDFKeyWords._trailer_:
                                    emiteAtomState = EmiteAtomState.Trailer;
                                    rootList.Clear();
                                    Container = null;
                                    break;
                            }
                            break;
                    }
                }
                catch (Exception e) {
                    throw e;
                }
            }
            #endregion

            return dataLength;
        }


    }
}
