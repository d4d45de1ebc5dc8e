/*
 * Removes every occurrence of each character the platform reports as invalid in file names, then
 * trims surrounding whitespace. Null or empty input is returned unchanged.
 */
namespace System.IO
{
    public static class IOStringExtensions
    {
        public static string RemoveInvalidFileNameCharacters( this string dirtyFileName )
        {
            string fileName = dirtyFileName;

            if (string.IsNullOrEmpty( fileName ))
            {
                return fileName;
            }

            System.Linq.EnumerableEx.ForEach(
               Path.GetInvalidFileNameChars(),
               c =>
                   {
                       fileName = fileName.Replace( c.ToString(), string.Empty );
                   }
               );

            fileName = fileName.Trim();

            return fileName;
        }
    }
}
