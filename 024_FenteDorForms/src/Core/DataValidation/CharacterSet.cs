/*
 * Named sets of allowed characters, each identified by a single char and kept in one static
 * dictionary that the static constructor fills with the built-in sets before first use. Lookup by
 * name returns null for an unknown name, and the listing returns a copied list, so changing that
 * list does not alter the registry. A set either holds an explicit string of characters or, when
 * built with true, accepts every character.
 */
using System.Collections.Generic;

namespace FenteDor.Forms.Core.DataValidation
{
    public class CharacterSet
    {
        private char _name;
        private string _charSet;
        /// <summary>
        /// When true, CharIsInSet accepts any character and the empty _charSet is ignored.
        /// </summary>
        private bool _containsAllCharacters;

        public const string Numbers = "0123456789";
        public const string LowerAlpha = "abcdefghijklmnopqrstuvwxyz";
        public const string UpperAlpha = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public const string AllAlpha = UpperAlpha + LowerAlpha;
        public const string AlphaNum = UpperAlpha + LowerAlpha + Numbers;

        /// <summary>
        /// Shared by all instances and keyed by set name.
        /// </summary>
        private static Dictionary<char, CharacterSet> _sets = new Dictionary<char, CharacterSet>();

        private static void CreateSets()
        {
            // An already populated dictionary is left alone, so the built-in sets are added only
            // once.
            if( _sets.Count != 0 )
            {
                return;
            }

            Add( new CharacterSet( '0', true ) );
            Add( new CharacterSet( '1', UpperAlpha + LowerAlpha + Numbers + " %&+,-./@" ) );
            Add( new CharacterSet( '2', "0123456789-." ) );
            Add( new CharacterSet( '3', AllAlpha + " -" ) );
            Add( new CharacterSet( '4', "ACMOU" ) );
            Add( new CharacterSet( '5', UpperAlpha + LowerAlpha + Numbers + "&%-/ " ) );
            Add( new CharacterSet( '6', UpperAlpha + LowerAlpha + " " ) );
            Add( new CharacterSet( '7', UpperAlpha + LowerAlpha + Numbers + "$#&@!()-{}'_~" ) );
            Add( new CharacterSet( '8', "AP" ) );
            Add( new CharacterSet( '9', Numbers ) );
            Add( new CharacterSet( '.', "0123456789-." ) );
            Add( new CharacterSet( '*', UpperAlpha + LowerAlpha + Numbers + " %&+,-/@" ) );
            Add( new CharacterSet( '#', UpperAlpha + LowerAlpha + " &-" ) );
            Add( new CharacterSet( 'e', UpperAlpha + LowerAlpha + Numbers + "+-,/ &" ) );
            Add( new CharacterSet( 'X', "X " ) );
            Add( new CharacterSet( '!', true ) );
            Add( new CharacterSet( '~', AllAlpha ) );
            Add( new CharacterSet( '&', UpperAlpha + LowerAlpha + Numbers + " " ) );
            Add( new CharacterSet( 'A', AlphaNum ) );
            Add( new CharacterSet( '^', "NUI" ) );
            Add( new CharacterSet( '%', UpperAlpha + LowerAlpha + Numbers + "#-() '&" ) );
            Add( new CharacterSet( 'M', UpperAlpha + LowerAlpha + Numbers +
                " !\"%&'()+,-./:;<=>?@^_`{|}~" + "\r" + "\n" ) );
        }

        static CharacterSet()
        {
            CreateSets();
        }

        public CharacterSet( char setName, string characters )
        {
            _name = setName;
            _charSet = characters;
        }

        /// <summary>
        /// Built with false, this gives a set whose empty string matches no character.
        /// </summary>
        public CharacterSet( char setName, bool containsAllCharacters )
        {
            _name = setName;
            _charSet = string.Empty;
            _containsAllCharacters = containsAllCharacters;
        }

        public char Name
        {
            get
            {
                return _name;
            }
        }

        public string Characters
        {
            get
            {
                return _charSet;
            }
        }

        public bool CharIsInSet( char valueToTest )
        {
            if( _containsAllCharacters )
            {
                return true;
            }

            // Ordinal linear search over the set's string; an empty set finds nothing and returns
            // false.
            return _charSet.IndexOf( valueToTest, 0, _charSet.Length ) != -1;
        }

        public static void Add( CharacterSet item )
        {
            if( item == null )
            {
                throw new System.ArgumentNullException( "item" );
            }

            // Indexer assignment replaces any set already registered under the same name,
            // including a built-in one, rather than throwing as Dictionary.Add would.
            _sets[item.Name] = item;
        }

        public static CharacterSet GetCharacterSet( char characterSetName )
        {
            if( _sets.ContainsKey( characterSetName ) )
            {
                return _sets[characterSetName];
            }

            return null;
        }

        public static ICollection<CharacterSet> GetCharacterSets()
        {
            return new List<CharacterSet>( _sets.Values );
        }
    }
}
