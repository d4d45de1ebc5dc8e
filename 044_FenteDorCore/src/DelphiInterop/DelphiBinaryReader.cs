/*
 * Reads binary data in the layouts used by Delphi: ASCII strings with a one-byte length prefix,
 * fixed-size string buffers that may be unscrambled first, booleans as one byte, and dates as
 * fractional day counts. The buffer reads pair with DelphiBinaryWriter.WriteStringBuffer.
 */
using System;
using System.IO;
using System.Text;

namespace FenteDor.Core.DelphiInterop
{
  public class DelphiBinaryReader : BinaryReader
  {
    private readonly Decoder _decoder = Encoding.ASCII.GetDecoder();

    public DelphiBinaryReader(Stream input) : base(input)
    {
      
    }
    
    private string ConvertToString(byte[] data)
    {

      int count = data.Length;
      int charsUsed, bytesUsed;
      bool completed;
      char[] characters = new char[count];

      // Flushing resets the shared decoder after every call, and ASCII yields one char per byte,
      // so the array sized to count is filled exactly.
      _decoder.Convert(data, 0, count, characters, 0, count, true, out bytesUsed, out charsUsed, out completed);
      return new string(characters);

    }

    private string ReadStringBuffer(int length, bool scrambled, byte offset)
    {

      if (length == 0) return string.Empty;

      // The extra byte is the length prefix, so a 10-char buffer occupies 11 bytes, and the whole
      // block is consumed even when the text is shorter.
      byte[] bytes = ReadBytes(length + 1);

      if (scrambled)
      {
        Cipher c = new Cipher();
        // The whole block, prefix included, is unscrambled before the prefix is read.
        bytes = c.Unscramble(bytes, offset);
      }

      byte actualLength = bytes[0];

      if (actualLength > length)
      {  
        throw new DelphiInteropException(Properties.Resources.ReadStringBufferSizeMismatch, actualLength, length);
      }

      byte[] actualBytes = new byte[actualLength];

      Array.Copy(bytes, 1, actualBytes, 0, actualLength);

      return ConvertToString(actualBytes);
    }

    public override bool ReadBoolean()
    {
      // Any nonzero byte reads as true.
      return Convert.ToBoolean(base.ReadByte());
    }

    public override string ReadString()
    {
      int length = ReadByte();
      byte[] bytes = base.ReadBytes(length);

      return ConvertToString(bytes);
    }

    public string ReadStringBuffer(int length)
    {
      return ReadStringBuffer(length, false, 0);
    }

    public string ReadStringBuffer(int length, byte offset)
    {
      return ReadStringBuffer(length, false, offset);
    }

    public string ReadStringBufferScrambled(int length, byte offset)
    {
      return ReadStringBuffer(length, true, offset);
    }

    public string ReadShortString()
    {
      return ReadStringBuffer(255);
    }

    public DateTime ReadDateTime()
    {
      DateTime result = new DateTime(1899, 12, 30);

      // The whole part counts days from 30 December 1899 and the fraction is the time of day, so
      // 1.5 gives 31 December 1899 12:00.
      double daysToAdd = ReadDouble();
      result = result.AddDays(daysToAdd);

      return result;
    }

  }

}
