using System;
using System.IO;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
	internal static class CommonUtilities
	{
		private static int InternalCopy(
			Stream source, Stream destination, int count)
		{
			byte[] buffer = new byte[4096];
			int total = 0;

			// A count of zero means copy until the source reports end of stream, so an explicit
			// zero never copies "nothing".
			while (total < count || count == 0)
			{
				int amount;
				if (count == 0)
					amount = buffer.Length;
				else
				{
					// Cannot overflow because we check total in the loop
					int remaining = checked(count - total);
					// Caps each read at the buffer size; with count 10000 the reads ask for 4096,
					// 4096, then 1808.
					amount = remaining > buffer.Length ? buffer.Length : remaining;
				}

				int read = source.Read(buffer, 0, amount);
				// Read may return fewer bytes than asked for; only zero ends the loop, so a short
				// read just leads to another read.
				if (read <= 0)
					break;

				// Write data (we either did a full buffer read or
				// what remains)
				destination.Write(buffer, 0, read);

				// Cannot overflow because it's impossible for total to
				// exceed count as far as the while loop is concerned
				total = checked(total + read);
			}

			// The total can be less than count when the source ends early; callers must compare it
			// themselves.
			return total;
		}

		public static int CopyTo(Stream source, Stream destination)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			if (destination == null)
				throw new ArgumentNullException("destination");

			return InternalCopy(source, destination, 0);
		}

		public static int CopyTo(Stream source, Stream destination, int count)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			if (destination == null)
				throw new ArgumentNullException("destination");
			if (count < 0)
				throw new ArgumentException(String.Empty, "count");

			return InternalCopy(source, destination, count);
		}

		/// <summary>
		/// Converts a byte array to a stream.
		/// </summary>
		/// <param name="array">The bytes array</param>
		/// <returns>The stream</returns>
		public static Stream ToStream(byte[] array)
		{
            if (array == null)
				throw new ArgumentNullException("array");

			MemoryStream stream = new MemoryStream();
            stream.Write(array, 0, array.Length);
            stream.Position = 0;
            return stream;
		}

		/// <summary>
		/// Converts a string to a stream.
		/// </summary>
		/// <param name="value">The UTF8 string</param>
		/// <returns>The stream</returns>
		public static Stream ToStream(string value)
		{
			// Empty strings are rejected as well as null, both reported as ArgumentNullException.
			if (String.IsNullOrEmpty(value))
				throw new ArgumentNullException("value");

			return ToStream(System.Text.Encoding.UTF8.GetBytes(value));
		}

		public static int DeleteFiles(
			string path,
			string searchPattern,
			SearchOption searchOption)
		{
			int deleted = 0;

			// GetFiles builds the full list before any deletion, so files deleted in the loop do
			// not disturb enumeration; a failed delete throws and leaves the remaining files in
			// place.
			foreach (string filename in Directory.GetFiles(
				path, searchPattern, searchOption))
			{
				File.Delete(filename);
				deleted = checked(deleted + 1);
			}

			return deleted;
		}
	}
}
