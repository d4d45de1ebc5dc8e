/*
 * Parses the bytes of a PDF body, from the stream's position when the reader is built up to a
 * given length, into the object model of a PdfDocument. PDFLexicalAnalisys is a byte-level state
 * machine that cuts the input into atoms (numbers, names, strings, hex data, delimiters, keywords,
 * comments and stream bodies) and hands each finished one to EmiteAtom. EmiteAtom builds objects
 * bottom-up: arrays, dictionaries and indirect objects wait on a container stack, each collecting
 * its children in its Tag list until its closing token arrives. Indirect objects and references
 * are shared through the document's object list, and top-level dictionaries read in the trailer
 * section go to its trailer list. LoadDocument starts a pass: it sets the document, rewinds the
 * stream and resets the root list and section state.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// The lexer and the object builder share the instance fields below; LoadDocument sets pdf,
    /// which EmiteAtom needs for every stream, indirect object and reference.
    /// </summary>
    public class PdfReader
    {
        /// <summary>
        /// WhiteChars means between tokens; the other states name the kind of token being read.
        /// Delimiter and KeyWord tokens are complete as soon as they are recognised.
        /// </summary>
        private enum PDFReadState { WhiteChars, Comment, Numeric, Name, StringLiteral, StringHex, Delimiter, Stream, KeyWord };
        /// <summary>
        /// Each value except _notFound_ is the index of the same keyword in PDFKeyWordsStr and
        /// PDFKeyWordsSB, so the enum and both arrays must keep the same order.
        /// </summary>
        private enum PDFKeyWords { _notFound_ = -1, _endstream_ = 0, _stream_, _null_, _true_, _false_, _endobj_, _obj_, _trailer_, _startxref_, _xref_, _R_ };
        /// <summary>
        /// Section of the file EmiteAtom is in, set by the xref, trailer and startxref keywords;
        /// only Trailer changes behaviour, by sending top-level dictionaries to the document's
        /// trailer list.
        /// </summary>
        private enum EmiteAtomState { Body = 0, CrossRefTable, Trailer, StartXRef }

        /// <summary>
        /// Bytes eBlank treats as whitespace between tokens.
        /// </summary>
        byte[] PDFWhite = { 0x00, 0x09, 0x0A, 0x0C, 0x0D, 0x20 };
        /// <summary>
        /// Byte form of each keyword, filled by the constructor in PDFKeyWordsStr order.
        /// </summary>
        private byte[][] PDFKeyWordsSB;
        /// <summary>
        /// Bytes that start a delimiter token in the WhiteChars state; they also end a Name token
        /// and are then pushed back to be read again.
        /// </summary>
        byte[] PDFDelimiter = { 0x28, 0x29, 0x5B, 0x5D, 0x2F, 0x3C, 0x3E, 0x25 };
        String[] PDFKeyWordsStr = { "endstream", "stream", "null", "true", "false", "endobj", "obj", "trailer", "startxref", "xref", "R" };

        // Analyze machine state and flags
        bool PDFReadStateOK;
        /// <summary>
        /// Keyword found most recently by eKeyWord; it is passed with every atom, but EmiteAtom
        /// reads it only for KeyWord atoms.
        /// </summary>
        PDFKeyWords foundKeyWord;

        // File objects 
        PdfDocument pdf;
        private Stream stream;

        /// <summary>
        /// Absolute bounds of the bytes to parse; every read helper treats streamEnd as end of
        /// input even if the underlying stream is longer.
        /// </summary>
        private long streamStart;
        private long streamEnd;

        // container object PDFReader global properties
        private Stack<PDFObject> containers = new Stack<PDFObject>();
        /// <summary>
        /// Object list used when no container is open. It holds loose top-level tokens, such as the
        /// id and generation numbers before obj, and is cleared at endobj and at the xref, trailer
        /// and startxref keywords.
        /// </summary>
        private List<PDFObject> rootList;
        private PdfReader.EmiteAtomState emiteAtomState;

        // Last dictionary popped out of the container stack
        private PDFObject LastPoppedOut { get; set; }


        //--------------------------------------------------------------------------------------------------------------------
        #region Class Logic 
        public PdfReader(System.IO.Stream stream, long Length)
        {
            this.stream = stream;
            // The reader starts at the stream's current position, not at zero; LoadDocument
            // rewinds to this point.
            streamStart = stream.Position;
            // A Length of 0 means parse to the end of the stream; for example, position 100 in a
            // 1100-byte stream gives streamEnd 1100.
            if (Length == 0)
                Length = stream.Length - streamStart;
            streamEnd = streamStart + Length;

            // The keyword byte patterns are built once, and the lexer compares raw bytes against
            // them.
            PDFKeyWordsSB = new byte[PDFKeyWordsStr.Length][];
            for (int n = 0; n < PDFKeyWordsStr.Length; n++)
                PDFKeyWordsSB[n] = PDFUtils.GetBytes(PDFKeyWordsStr[n]);
        }
        #endregion
        //---------------------------------------------------------------------------------------------------------------------

        #region Public methods
        public void LoadDocument(PdfDocument pdfDocument)
        {
            pdf = pdfDocument;

            // Rewinding makes every LoadDocument call parse from the start of the range.
            stream.Position = streamStart;
            rootList = new List<PDFObject>();
            emiteAtomState = EmiteAtomState.Body;

            Exception ex = null;

            DBGOpenFiles();
            try
            {
                PDFLexicalAnalisys();
            }
            catch (Exception ex1)
            {
                // Any failure is wrapped with the stream position at the moment it happened,
                // keeping the original exception as the inner one.
                ex = new Exception(ex1.Message + "\r\nPDF Offset:" + stream.Position, ex1);
            }
            DBGCloseFiles();

            // The exception is held until after DBGCloseFiles, so that call runs whether or not
            // parsing failed.
            if (null != ex)
                throw ex;
        }
        #endregion

        #region Private methods
        private bool eBlank(byte ch)
        {
            foreach (byte b in PDFWhite)
                if (b == ch)
                    return true;
            return false;
        }

        private bool eEOL(byte ch)
        {
            if (ch == 0x0A || ch == 0x0D)
                return true;
            return false;
        }

        /// <summary>
        /// A position at or beyond streamEnd counts as end of input.
        /// </summary>
        private bool eEOF()
        {
            return (stream.Position >= streamEnd);
        }

        /// <summary>
        /// Compares the bytes at the current position with strToSearch and then restores the
        /// position, so it only looks ahead. Because the test uses &gt;=, a match that would end
        /// exactly at streamEnd is rejected, and a short read also gives false.
        /// </summary>
        private bool bStartsWith(ref byte[] strToSearch)
        {
            if (stream.Position + strToSearch.Length >= streamEnd)
                return false;
            byte[] Block = new byte[strToSearch.Length];
            long read = stream.Read(Block, 0, Block.Length);
            stream.Position = stream.Position - read;
            if (read != Block.Length)
                return false;
            return PDFUtils.AreByteArraysEqual(strToSearch, Block);
        }

        /// <summary>
        /// Returns the first index where strToSearch starts in block, or -1. Start indexes run from
        /// 0 to block.Length - strToSearch.Length - 1, so a match ending on the block's last byte
        /// is missed here; the 9-byte tail carried into the next block in the stream search finds
        /// it there at index 0.
        /// </summary>
        private int FindBlock(ref byte[] strToSearch, ref byte[] block)
        {
            for (int n = 0; n < block.Length - strToSearch.Length; n++)
                if (PDFUtils.StartsWith(strToSearch, block, n))
                    return n;
            return -1;
        }

        /// <summary>
        /// Tries the keywords in enum order at the current position without moving it and returns
        /// the first whose bytes match.
        /// </summary>
        private PDFKeyWords eKeyWord()
        {
            for (int n = 0; n < PDFKeyWordsSB.Length; n++)
                if (bStartsWith(ref PDFKeyWordsSB[n]))
                    return (PDFKeyWords)n;
            return PDFKeyWords._notFound_;
        }

        private bool eDelimiter(byte ch)
        {
            foreach (byte b in PDFDelimiter)
                if (b == ch)
                    return true;
            return false;
        }

        /// <summary>
        /// Accepts digits, '.', '+' and '-' in any order, so the lexer groups a run such as 12-3.4
        /// into one Numeric token.
        /// </summary>
        private bool eNumPart(byte ch)
        {
            if (Char.IsDigit((char)ch) || ch == 0x2E || ch == 0x2B || ch == 0x2D)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the next byte without consuming it, or 0 at end of input, so a real 0 byte and
        /// the end look the same to callers.
        /// </summary>
        private byte Peek()
        {
            if (stream.Position >= streamEnd)
                return 0;
            byte Ret = (byte)stream.ReadByte(); stream.Position -= 1;
            return Ret;
        }

        /// <summary>
        /// Consumes one byte; at end of input it returns 0 and does not move the position.
        /// </summary>
        private byte ReadByte()
        {
            if (stream.Position >= streamEnd)
                return 0;
            return (byte)stream.ReadByte();
        }

        /// <summary>
        /// Input data stream, only the main body PDF uncompressed
        /// Output, AtomEmite excecuted once per atom, an atom can have substructures
        /// </summary>
        public void PDFLexicalAnalisys()
        {
            // Set only by the Stream state: these are the absolute offsets where stream data
            // starts and where its endstream keyword starts, not a length. The emit step passes
            // their difference.
            long dataOffset = 0;
            long dataLength = 0;

            // PDFReadStateOK marks the current token as complete; when it is true, the second half
            // of the loop emits the token and returns to WhiteChars.
            PDFReadStateOK = false;
            PDFReadState PDFAnalyzeCurrentState = PDFReadState.WhiteChars;
            List<byte> Token = new List<byte>();
            byte ch2 = 0;
            // Depth of unescaped parentheses nested inside a literal string, and whether the
            // previous byte was an unescaped backslash.
            int parenDepth = 0;
            bool escaped = false;

            do
            {
                // An empty range returns at once without emitting anything.
                if (eEOF())
                    return;

                ch2 = ReadByte();

                if (!PDFReadStateOK)
                {
                    switch (PDFAnalyzeCurrentState)
                    {
                        case PDFReadState.WhiteChars:
                            // Skips whitespace; ch2 then holds the first byte of the next token.
                            while (eBlank(ch2))
                            {
                                ch2 = ReadByte();
                                if (eEOF())
                                    break;
                            }
                            // At end of input the switch is left with the state still WhiteChars,
                            // so nothing more is emitted.
                            if (eEOF())
                                break;
                            // A number keeps its first byte; the Numeric state then appends bytes
                            // until it meets a non-number byte.
                            if (eNumPart(ch2))
                            {
                                PDFAnalyzeCurrentState = PDFReadState.Numeric;
                                Token.Clear();
                                Token.Add(ch2);
                            }
                            else if (eDelimiter(ch2))
                            {
                                PDFAnalyzeCurrentState = PDFReadState.Delimiter;
                                Token.Clear();
                                // For '%', '(' and '/' the opening byte is not kept in Token, so
                                // comments, literal strings and names are stored without it.
                                switch ((char)ch2)
                                {
                                    case '%':
                                        PDFAnalyzeCurrentState = PDFReadState.Comment;
                                        break;
                                    case '(':
                                        PDFAnalyzeCurrentState = PDFReadState.StringLiteral;
                                        parenDepth = 0;
                                        escaped = false;
                                        break;
                                    case '<':
                                    case '>':
                                        byte ch3 = Peek();
                                        // A doubled '<' or '>' is a dictionary bracket, emitted at
                                        // once as a two-byte Delimiter token whose first byte is
                                        // all EmiteAtom reads. A single '<' opens hex data, and a
                                        // single '>' here has no open string.
                                        if (ch3 == ch2)
                                        {	//	Handles <<, >>
                                            Token.Add(ch2);
                                            Token.Add(ReadByte());
                                            PDFReadStateOK = true;
                                        }
                                        else
                                            if (ch2 == 0x3C)
                                            PDFAnalyzeCurrentState = PDFReadState.StringHex;
                                        else
                                            throw (new Exception("Delimiter [>] not expected since no string was opened"));
                                        break;
                                    case '/':
                                        PDFAnalyzeCurrentState = PDFReadState.Name;
                                        break;
                                    case '[':
                                    case ']':
                                        Token.Add(ch2);
                                        PDFAnalyzeCurrentState = PDFReadState.Delimiter;
                                        PDFReadStateOK = true;
                                        break;
                                    // The only delimiter left for this branch is ')', found with
                                    // no literal string open.
                                    default:
                                        throw (new Exception("Unknown delimiter [" + (char)ch2 + "]"));
                                }
                            }
                            else
                            {
                                // Steps back so eKeyWord compares from the byte just read; on a
                                // match the position moves past the whole keyword.
                                stream.Position -= 1;
                                foundKeyWord = eKeyWord();
                                if (foundKeyWord != PDFKeyWords._notFound_)
                                {
                                    stream.Position += PDFKeyWordsSB[(int)foundKeyWord].Length;
                                    switch (foundKeyWord)
                                    {
                                        // stream is not complete yet: the Stream state next
                                        // locates its data and the closing endstream.
                                        case PDFKeyWords._stream_:
                                            PDFAnalyzeCurrentState = PDFReadState.Stream;
                                            break;
                                        default:
                                            PDFReadStateOK = true;
                                            PDFAnalyzeCurrentState = PDFReadState.KeyWord;
                                            break;
                                    }
                                }
                                else
                                {
                                    // No keyword matched, so the position returns to just after
                                    // ch2 and that single byte is emitted at once as a Name token.
                                    stream.Position += 1;
                                    PDFAnalyzeCurrentState = PDFReadState.Name;
                                    PDFReadStateOK = true;
                                    Token.Clear();
                                    Token.Add(ch2);
                                }
                            }
                            break;
                        case PDFReadState.Comment:
                            // A comment ends at the first CR or LF; the line-end byte is consumed
                            // and not kept.
                            if (eEOL(ch2))
                                PDFReadStateOK = true;
                            else
                                Token.Add(ch2);
                            break;
                        case PDFReadState.Numeric:
                            // The byte that ends a number is pushed back so the next token starts
                            // with it.
                            if (eNumPart(ch2))
                                Token.Add(ch2);
                            else
                            {
                                PDFReadStateOK = true;
                                stream.Position -= 1;
                            }
                            break;
                        case PDFReadState.Name:
                            // A name ends at whitespace, which is consumed, or at a delimiter,
                            // which is pushed back, so /A/B yields two names.
                            if (eBlank(ch2) || eDelimiter(ch2))
                            {
                                PDFReadStateOK = true;
                                if (eDelimiter(ch2))
                                    stream.Position -= 1;
                            }
                            else
                                Token.Add(ch2);
                            break;
                        case PDFReadState.StringHex:
                            // Hex data runs to the first '>'; whitespace inside it is removed when
                            // the token is emitted.
                            if (ch2 == 0x3E) //	Greater than
                                PDFReadStateOK = true;
                            else
                                Token.Add(ch2);
                            break;
                        case PDFReadState.StringLiteral:
                            // Only an unescaped ')' at depth 0 ends the string. Inner parentheses
                            // and backslash escapes stay in Token as written, so (a(b)\)c) gives
                            // the token a(b)\)c.
                            if (ch2 == 0x29 && !escaped && parenDepth == 0) //	Right parentheses & Backslah
                                PDFReadStateOK = true;
                            else
                            {
                                if (!escaped && ch2 == 0x28)
                                    parenDepth++;
                                else if (!escaped && ch2 == 0x29)
                                    parenDepth--;
                                // A backslash sets escaped only if it is not itself escaped, so a
                                // doubled backslash leaves the next byte unescaped.
                                escaped = !escaped && ch2 == 0x5C;
                                Token.Add(ch2);
                            }
                            break;
                        case PDFReadState.Stream:
                            // ch2 is the first byte after the stream keyword. Bytes are skipped
                            // through the first line feed, so data starts right after it and any
                            // CR before that LF is skipped too.
                            while (!eEOF())     /* Search eol, data starts after it */
                            {
                                if (ch2 == 0x0A)
                                    break;
                                ch2 = ReadByte();
                            }

                            dataOffset = stream.Position;

                            dataLength = -1;	//	Flag as invalid

                            // Searches for endstream in 20480-byte blocks. The first 9 bytes of
                            // each block repeat the last 9 of the previous one (zeros at first),
                            // which is the length of endstream, so a keyword split across two
                            // reads is still found.
                            byte[] Block = new byte[20480];
                            byte[] OldBlockTail = new byte[9];
                            while (!eEOF())
                            {
                                Array.Copy(Block, Block.Length - OldBlockTail.Length, OldBlockTail, 0, OldBlockTail.Length);
                                Array.Clear(Block, 0, Block.Length);
                                Array.Copy(OldBlockTail, Block, OldBlockTail.Length);

                                int read = stream.Read(Block, OldBlockTail.Length, (Block.Length - OldBlockTail.Length));
                                int n = FindBlock(ref PDFKeyWordsSB[(int)PDFKeyWords._endstream_], ref Block);
                                // n becomes the keyword's offset from the first newly read byte.
                                // Values from -9 to -1 mean it started in the carried tail, and a
                                // miss (-1) becomes -10, which fails the test below.
                                n -= OldBlockTail.Length;

                                if (n >= -OldBlockTail.Length)
                                {
                                    // stream.Position - read is where this read started, so this
                                    // gives the absolute offset of endstream. Example: data at
                                    // 1000, 20471 bytes read (Position 21471), keyword at block
                                    // index 59: n = 50, and the value is 21471 + 50 - 20471 =
                                    // 1050, a data length of 50.
                                    dataLength = stream.Position + n - read;
                                    stream.Position = dataLength + PDFKeyWordsStr[(int)PDFKeyWords._endstream_].Length;
                                    // Peek and then the first ReadByte read the same byte, so
                                    // after the loop the position is one past the first non-blank
                                    // byte, and the step back leaves it on that byte.
                                    ch2 = Peek();
                                    while (eBlank(ch2))
                                    {
                                        if (eEOF())
                                            throw new Exception("EOF found after [endstream]");
                                        ch2 = ReadByte();
                                    }
                                    stream.Position -= 1;

                                    // The match counts only if endobj follows after whitespace.
                                    // Otherwise the block is cleared so the carried tail cannot
                                    // match again, and the search goes on from the current
                                    // position.
                                    if (bStartsWith(ref PDFKeyWordsSB[(int)PDFKeyWords._endobj_]))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        dataLength = -1;
                                        Array.Clear(Block, 0, Block.Length);	//	Allow us to continue searching the end of data
                                    }
                                }
                            }
                            if (dataLength == -1)
                                throw new Exception("[endobj] keyword expected after [endstream] keyword");
                            PDFReadStateOK = true;
                            // Resumes lexing just after endstream, so the main loop next reads
                            // endobj as an ordinary keyword token.
                            stream.Position = dataLength + PDFKeyWordsStr[(int)PDFKeyWords._endstream_].Length;
                            break;
                        default:
                            throw new Exception("Undefined state at ATOM Delimiting");
                    }
                }


                // At end of input, any token still being built is treated as complete and emitted;
                // in WhiteChars nothing is emitted.
                if (eEOF())
                    PDFReadStateOK = true;
                if (PDFReadStateOK)
                {
                    switch (PDFAnalyzeCurrentState)
                    {
                        case PDFReadState.Comment:
                        case PDFReadState.Numeric:
                        case PDFReadState.Name:
                        case PDFReadState.StringLiteral:
                        case PDFReadState.Delimiter:
                        case PDFReadState.Stream:
                        case PDFReadState.KeyWord:
                            // foundKeyWord and the stream offsets may be left over from earlier
                            // tokens; EmiteAtom uses them only for KeyWord and Stream atoms.
                            EmiteAtom(PDFAnalyzeCurrentState, foundKeyWord, Token.ToArray(), dataOffset, dataLength - dataOffset);

                            break;
                        case PDFReadState.StringHex:
                            List<byte> SB = new List<byte>();
                            foreach (byte b in Token)
                                if (!eBlank(b))
                                    SB.Add(b);
                            // An odd number of hex digits is padded with a final '0' digit, so
                            // <ABC> becomes ABC0.
                            if (SB.Count % 2 != 0)
                                SB.Add(0x30);
                            EmiteAtom(PDFReadState.StringHex, PDFKeyWords._null_, SB.ToArray(), 0, 0);
                            SB.Clear();
                            SB = null;
                            break;
                        case PDFReadState.WhiteChars:
                            break;
                        default:
                            throw new Exception("Undefined state at ATOM Release");
                    }
                    PDFReadStateOK = false;
                    PDFAnalyzeCurrentState = PDFReadState.WhiteChars;
                }
            } while (!eEOF());
        }

        private void DBGOpenFiles()
        {
        }

        private void DBGCloseFiles()
        {
        }


        /// <summary>
        /// Turns one atom into objects. New objects go into cnt, which is the Tag list of the
        /// innermost open container, or rootList when none is open. Containers stay on the stack
        /// with a temporary Tag list until they close, and then Tag is set to null.
        /// </summary>
        private long EmiteAtom(PDFReadState AtomType, PDFKeyWords KeyWord, byte[] Token, long dataOffset, long dataLength)
        {
            PDFObject contDebug;

            MemoryStream tokenStream = Token == null ? new MemoryStream() : new MemoryStream(Token);

            List<PDFObject> cnt;
            if (containers.Count <= 0)
                cnt = rootList;
            else
                cnt = (List<PDFObject>)containers.Peek().Tag;

            try
            {
                PDFObject obj;
                switch (AtomType)
                {
                    case PDFReadState.Comment:
                        string s = PDFUtils.GetString(Token, 0, Token.Length);
                        s = s.Trim();
                        if (s.Equals("%EOF"))
                        {
                            emiteAtomState = EmiteAtomState.Body;
                            rootList.Clear();
                        }
                        break;
                    case PDFReadState.Delimiter:
                        switch ((char)Token[0])
                        {
                            case '=':
                                break;
                            case '\\':
                                break;
                            case '[':
                                // An array is added to its parent's list when it opens, so it
                                // keeps its place among siblings; its elements are filled in when
                                // ']' arrives.
                                PDFArray Arr = new PDFArray();
                                Arr.Tag = new List<PDFObject>();
                                containers.Push(Arr);
                                cnt.Add(Arr);
                                break;
                            case ']':
                                // cnt was taken from the top container before this pop, so it is
                                // the array's own element list.
                                PDFArray Arr2 = containers.Pop() as PDFArray;
                                if (null == Arr2)
                                    throw new Exception("Array was expected when ']' token was received");
                                foreach (PDFObject tmpo in cnt)
                                    Arr2.Add(tmpo);

                                Arr2.Tag = null;
                                break;
                            case '<':
                                PDFDictionary dict1 = new PDFDictionary();
                                dict1.Tag = new List<PDFObject>();
                                containers.Push(dict1);
                                cnt.Add(dict1);
                                break;
                            case '>':
                                // cnt is the dictionary's own list of alternating keys and values;
                                // an odd count fails here.
                                if (cnt.Count % 2 != 0)
                                    throw new Exception("Invalid Dictionary list, even number of objects expected");

                                PDFDictionary dict = containers.Pop() as PDFDictionary;
                                if (null == dict)
                                    throw new Exception("Dictionary expected when '>>' token was received");
                                // Set for every dictionary that closes, nested or not.
                                LastPoppedOut = dict;

                                //Dictionaries always have a even number of tokens
                                for (int n = 0; n < cnt.Count; n += 2)
                                {
                                    PDFObject name = cnt[n];
                                    PDFObject val = cnt[n + 1];
                                    if (name as PDFName == null)
                                        throw new Exception("Dictionary pair " + (n / 2).ToString() + " should start with a Name object");
                                    dict[name as PDFName] = val;
                                }

                                dict.Tag = null;

                                // A dictionary counts as a trailer only when it closes with no
                                // container left open while in the Trailer section.
                                if (emiteAtomState == EmiteAtomState.Trailer && containers.Count == 0)
                                    pdf.PdfTrailers.Add(dict);
                                break;
                            default:
                                break;
                        }
                        break;
                    case PDFReadState.Name:
                        obj = new PDFName();
                        obj.LoadObjectFromStream(tokenStream);
                        cnt.Add(obj);
                        break;
                    case PDFReadState.Numeric:
                        obj = new PDFNumeric();
                        obj.LoadObjectFromStream(tokenStream);
                        cnt.Add(obj);
                        break;
                    case PDFReadState.StringHex:
                        obj = new PDFHexData();
                        obj.LoadObjectFromStream(tokenStream);
                        cnt.Add(obj);
                        break;
                    case PDFReadState.StringLiteral:
                        obj = new PDFString();
                        obj.LoadObjectFromStream(tokenStream);
                        cnt.Add(obj);
                        break;
                    case PDFReadState.Stream:
                        // When stream arrives, the open indirect object's list must hold exactly
                        // its dictionary, which becomes the stream's properties.
                        if (cnt.Count != 1)
                            throw new Exception("Dictionary for the stream not found or sintax error on dictionary");

                        PDFStream basicStream = new PDFStream(pdf);
                        PDFObject peek = cnt[0] as PDFDictionary;
                        if (null == peek)
                            throw new Exception("Enclosed pdf object is not a Dictionary");
                        peek.Tag = null;
                        basicStream.properties = peek as PDFDictionary;

                        // Loading the stream body moves the shared stream, so the lexer's position
                        // is saved here and restored afterwards.
                        long pos = stream.Position;
                        stream.Position = dataOffset;

                        basicStream.LoadObjectFromStream(stream, dataOffset, dataLength);
                        stream.Position = pos;

                        if (containers.Count != 1)
                            throw new Exception("Indirect object expected after stack pop but was not found");

                        // The indirect object's child list, the same list as cnt, now holds just
                        // the stream object, which endobj then takes as the inner object.
                        List<PDFObject> tmpList = (List<PDFObject>)containers.Peek().Tag;
                        tmpList.Clear();
                        tmpList.Add(basicStream);
                        break;
                    case PDFReadState.KeyWord:
                        switch (KeyWord)
                        {
                            case PDFKeyWords._true_:
                            case PDFKeyWords._false_:
                                obj = new PDFBoolean(PDFKeyWords._true_ == KeyWord);
                                cnt.Add(obj);
                                break;
                            case PDFKeyWords._null_:
                                obj = new PDFNull();
                                cnt.Add(obj);
                                break;
                            case PDFKeyWords._obj_:
                                // obj is accepted only at top level, where the last two loose
                                // items are the object number and generation; items of any other
                                // type fail the cast.
                                if (containers.Count > 0)
                                    throw new Exception("Indirect object is not expected at this point");
                                if (cnt.Count < 2)
                                    throw new Exception("Indirect object ID or Generation are not present or sintax error");
                                int id = (int)((PDFNumeric)cnt[cnt.Count - 2]).Value;
                                int gen = (int)((PDFNumeric)cnt[cnt.Count - 1]).Value;
                                // Reuses any instance created earlier by a reference to the same
                                // id and generation, so references read before the definition
                                // point at the filled object.
                                PDFIndirectObject indObj = pdf.GetPdfObject(id, gen);
                                if (indObj == null)
                                {
                                    indObj = new PDFIndirectObject(pdf, id, gen);
                                    pdf.PdfObjects.Add(indObj);
                                }
                                indObj.Tag = new List<PDFObject>();
                                // Drops the loose number tokens and anything else in rootList
                                // before the object's own list takes over.
                                cnt.Clear();
                                containers.Push(indObj);
                                break;
                            case PDFKeyWords._endobj_:
                                // Exactly one object must sit inside; it becomes InnerPDFObject,
                                // and no container may remain open afterwards.
                                if (cnt.Count != 1)
                                    throw (new Exception("Indirect objects can have only one object inside"));
                                contDebug = containers.Pop();
                                contDebug.Tag = null;

                                PDFIndirectObject indObj2 = contDebug as PDFIndirectObject;
                                indObj2.InnerPDFObject = cnt[0];
                                rootList.Clear();
                                if (containers.Count > 0)
                                    throw (new Exception("Unexpected end of indirect object"));

                                break;
                            case PDFKeyWords._R_:
                                // For id gen R, the two numbers are replaced by the shared
                                // indirect object: a list ending 5, 0 ends with object 5 0
                                // instead. If none exists, a new one is registered first.
                                int id1 = (int)((PDFNumeric)cnt[cnt.Count - 2]).Value;
                                int gen1 = (int)((PDFNumeric)cnt[cnt.Count - 1]).Value;
                                cnt.RemoveAt(cnt.Count - 1);
                                cnt.RemoveAt(cnt.Count - 1);
                                obj = pdf.GetPdfObject(id1, gen1);
                                if (obj == null)
                                {
                                    obj = new PDFIndirectObject(pdf, id1, gen1);
                                    pdf.PdfObjects.Add(obj as PDFIndirectObject);
                                }
                                cnt.Add(obj);

                                break;
                            case PDFKeyWords._startxref_:
                                // Section keywords drop loose top-level tokens and set the
                                // section; cross-reference entries lexed after xref collect in
                                // rootList until the trailer keyword clears them.
                                rootList.Clear();
                                emiteAtomState = EmiteAtomState.StartXRef;
                                break;
                            case PDFKeyWords._xref_:
                                rootList.Clear();
                                emiteAtomState = EmiteAtomState.CrossRefTable;
                                break;
                            case PDFKeyWords._trailer_:
                                rootList.Clear();
                                emiteAtomState = EmiteAtomState.Trailer;
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e) { throw e; }
            return dataLength;
        }
        #endregion

    }
}
