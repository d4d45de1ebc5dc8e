/*
 * Keeps an input mask as an array of per-position nodes built from a parsed, length-expanded
 * MaskSpecification, plus a cursor made of a node index and a position flag. Editing calls find
 * the node that accepts a character, skipping unfilled optional nodes that reject it, store the
 * character, then advance the cursor and mark the literals that follow as filled through
 * SkipAhead; clearing walks back over literals and empty optional nodes through SkipBack. Value
 * and DisplayValue build strings from the nodes' current state. MaskCharacterValue holds one
 * node's rule, case transform, character and assigned flag.
 */
using System;
using System.Text;
using System.Globalization;

namespace FenteDor.Forms.Core.DataValidation
{
    public class Mask
    {
        private bool _hasOptionalCharacters;
        private string _hint;
        private int _currentNodeIndex;
        private MaskPosition _positionFlag;
        private MaskCharacterValue[] _nodes;
        private object _tag;
        private bool _allowInvalidField;
        private string _fieldValidatorName = string.Empty;

        /// <summary>
        /// Nodes are built first, then Clear resets them and moves the cursor past any leading
        /// literals.
        /// </summary>
        private Mask( string mask, int length )
        {
            Initialize( mask, length );

            Clear();
        }

        public static Mask Parse( string mask )
        {
            return new Mask( mask, 1 );
        }

        public static Mask Parse( string mask, int length )
        {
            return new Mask( mask, length );
        }

        #region Private Functions

        private void Initialize( string mask, int length )
        {
            // The specification is expanded to the requested length before nodes are created; each
            // node keeps its own index so searches can report where they landed.
            MaskSpecification maskSpec = MaskSpecification.Parse( mask ).CloneExpanded( length );
            _nodes = new MaskCharacterValue[maskSpec.Length];

            for( int i = 0; i < maskSpec.Characters.Count; i++ )
            {
                _nodes[i] = new MaskCharacterValue( maskSpec[i], i );
            }

            _hasOptionalCharacters = maskSpec.HasOptionalCharacters;

            _hint = maskSpec.Hint;
        }

        private void ClearRight( int start, int length )
        {
            // The end is computed in long so that length int.MaxValue, as passed by Replace,
            // cannot overflow: start 5 gives 2147483652, which is then clamped to the node count.
            long endOfClearedArea = ( long )start + ( long )length;
            if( endOfClearedArea > _nodes.Length )
            {
                endOfClearedArea = _nodes.Length;
            }

            for( int i = start; i < endOfClearedArea; i++ )
            {
                GetNode( i ).Clear();
                // set position.  could be a literal.
                Position = i;
            }

            // put the cursor back where it was
            Position = start;
        }

        private bool IsIndexInRange( int index )
        {
            return index >= 0 && index < _nodes.Length;
        }

        private MaskCharacterValue GetNode( int nodeIndex )
        {
            return _nodes[nodeIndex];
        }

        /// <summary>
        /// Returns the first node at or after startingIndex that accepts c, passing over optional
        /// nodes that reject it and stopping at the first required node that rejects it. With an
        /// optional node rejecting 'a' followed by a node accepting it, the second node is
        /// returned; an index outside the array gives null.
        /// </summary>
        private MaskCharacterValue GetNextAcceptingNode( char c, int startingIndex )
        {
            if( !IsIndexInRange( startingIndex ) )
            {
                return null;
            }

            MaskCharacterValue node = _nodes[startingIndex];

            if( node.CanAssignAsValue( c ) )
            {
                return node;
            }

            // optional, keep going
            if( node.IsOptional )
            {
                return GetNextAcceptingNode( c, ++startingIndex );
            }

            // no valid nodes remaining
            return null;
        }

        /// <summary>
        /// A node may be cleared while stepping back if it is a literal or an optional node with no
        /// value; a negative index ends the walk.
        /// </summary>
        private bool CanClearNodeAsPartOfSkip( int index )
        {
            if( index < 0 )
            {
                return false;
            }

            MaskCharacterValue node = _nodes[index];
            if( node.IsLiteral )
            {
                return true;
            }

            if( node.IsOptional && !node.IsAssignedValue )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks left from the cursor, moving onto and clearing each literal or empty optional
        /// node, and stops at the first non-literal node that is required or already filled.
        /// </summary>
        private void SkipBack()
        {
            for( int i = _currentNodeIndex; CanClearNodeAsPartOfSkip( i ); i-- )
            {
                Position = i;
                GetNode( i ).Clear();
            }
        }

        /// <summary>
        /// Moves the cursor past consecutive literal nodes and marks each as assigned. Moving past
        /// the last node sets AtEnd, so Position reports one past it.
        /// </summary>
        private void SkipAhead()
        {
            for( int i = _currentNodeIndex; i < _nodes.Length; )
            {
                if( !_nodes[i].IsLiteral )
                {
                    break;
                }

                _nodes[i].IsAssignedValue = true;
                i++;

                // The cursor moves only while the new index is inside the array; past the last
                // node the AtEnd flag is set directly instead.
                if( IsIndexInRange( i ) )
                {
                    Position = i;
                }

                if( i == _nodes.Length )
                {
                    _positionFlag = MaskPosition.AtEnd;
                }
            }
        }

        /// <summary>
        /// Scans from the right for an assigned node; it returns 0 both when nothing is assigned
        /// and when only node 0 is, so callers must check node 0 themselves.
        /// </summary>
        private int GetRightMostPositionWithData()
        {
            int rightmost = 0;
            for( int i = _nodes.Length - 1; i > -1; i-- )
            {
                if( _nodes[i].IsAssignedValue )
                {
                    rightmost = i;
                    break;
                }
            }

            return rightmost;
        }

        #endregion

        #region Properties

        public MaskPosition PositionFlag
        {
            get
            {
                return _positionFlag;
            }
        }

        public string DisplayValue
        {
            get
            {
                var builder = new StringBuilder();

                // Required nodes always contribute their current character and literals their
                // literal text; optional nodes appear only once filled.
                foreach( var node in _nodes )
                {
                    if( !node.IsOptional || node.IsAssignedValue )
                    {
                        builder.Append( node.Value );
                    }
                }

                // Trim all trailing spaces, but not embedded or leading spaces.
                return builder.ToString().TrimEnd( new char[] { ' ' } );
            }
        }

        public string Value
        {
            get
            {
                // Decides whether unfilled required positions become spaces: with no data at all
                // the result is empty rather than a run of blanks.
                bool hasData = IsAssignedValue;
                var builder = new StringBuilder( _nodes.Length );

                foreach( var node in _nodes )
                {
                    if( !node.IsOptional || node.IsAssignedValue )
                    {
                        // Only assigned nodes that belong in the data are copied; display-only
                        // literals are left out of the value and add no space either.
                        if( node.IsAssignedValue && node.IsInData )
                        {
                            builder.Append( node.Value );
                        }
                        else if( hasData && !node.IsLiteral )
                        {
                            builder.Append( ' ' );
                        }
                    }
                }

                // Trim all trailing spaces, but not embedded or leading spaces.
                return builder.ToString().TrimEnd( new char[] { ' ' } );
            }
        }

        /// <summary>
        /// True when any node that belongs in the data is assigned; literals filled by SkipAhead
        /// count only when they are not display-only.
        /// </summary>
        public bool IsAssignedValue
        {
            get
            {
                foreach( var node in _nodes )
                {
                    if( node.IsAssignedValue && node.IsInData )
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool HasOptionalCharacters
        {
            get
            {
                return _hasOptionalCharacters;
            }
        }

        public string Hint
        {
            get
            {
                return _hint;
            }
        }

        public int Position
        {
            get
            {
                // With the AtEnd flag the getter reports one past the stored index, so a full mask
                // reports the node count and AppendChar's range check then rejects further input.
                if( _positionFlag != MaskPosition.AtEnd )
                {
                    return _currentNodeIndex;
                }
                else
                {
                    return _currentNodeIndex + 1;
                }
            }
            set
            {
                // A value outside the array leaves the index unchanged; when the index ends at 0
                // the flag is AtStart, otherwise a value at or past the end clamps to the last
                // node with AtEnd. With five nodes and the index at 3, setting 5 stores 4 with
                // AtEnd, and the getter returns 5.
                _positionFlag = MaskPosition.InData;

                if( IsIndexInRange( value ) )
                {
                    _currentNodeIndex = value;
                }

                if( _currentNodeIndex == 0 )
                {
                    _positionFlag = MaskPosition.AtStart;
                }
                else if( value >= _nodes.Length )
                {
                    _currentNodeIndex = _nodes.Length - 1;
                    _positionFlag = MaskPosition.AtEnd;
                }
            }
        }

        // allow the attachment of a user friendly name for debugging mask failures
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        // true if we can have a validator called to validate the field (but we allow it to fail)
        public bool AllowInvalidField
        {
            get
            {
                return _allowInvalidField;
            }
            set
            {
                _allowInvalidField = value;
            }
        }

        public string FieldValidatorName
        {
            get
            {
                return _fieldValidatorName;
            }
            set
            {
                _fieldValidatorName = value;
            }
        }

        #endregion

        /// <summary>
        /// Fails when the cursor is past the end or no node from the cursor onward can take c. On
        /// success the cursor moves to the accepting node, the value is stored, and the cursor
        /// steps one on and past any literals that follow.
        /// </summary>
        public bool AppendChar( char c )
        {
            if( !IsIndexInRange( Position ) )
            {
                return false;
            }

            MaskCharacterValue node = GetNextAcceptingNode( c, Position );
            if( node != null )
            {
                Position = node.Index;
                node.SetValue( c );
                Position = Position + 1;
                SkipAhead();
                return true;
            }
            return false;
        }

        public void Assign( string newValue )
        {
            // Null and the empty string both throw, so Assign cannot be used to blank the mask.
            if( string.IsNullOrEmpty( newValue ) )
            {
                throw new ArgumentNullException( "newValue" );
            }

            // clear out values
            Clear();

            // Characters that no node accepts are dropped silently because AppendChar's result is
            // ignored, so the input may be only partly applied.
            foreach( char c in newValue )
            {
                AppendChar( c );
            }
        }

        /// <summary>
        /// Tests only the node at position, without skipping optional nodes as AppendChar does.
        /// </summary>
        public bool CanAccept( char c, int position )
        {
            if( !IsIndexInRange( position ) )
            {
                return false;
            }

            var node = GetNode( position );
            if( node == null )
            {
                return false;
            }

            return node.CanAssignAsValue( c );
        }

        /// <summary>
        /// Simulates appending newValue from startPosition without changing any node or the cursor;
        /// each accepted character moves the trial position one past its node, and the first
        /// rejected character gives false.
        /// </summary>
        public bool CanAccept( string newValue, int startPosition )
        {
            if( string.IsNullOrEmpty( newValue ) )
            {
                throw new ArgumentNullException( "newValue" );
            }

            int position = startPosition;

            foreach( char c in newValue )
            {
                MaskCharacterValue node = GetNextAcceptingNode( c, position );
                if( node == null )
                {
                    return false;
                }

                position = node.Index;
                position++;
            }
            return true;
        }

        public void Clear()
        {
            // Only the assigned flags are reset here; then the cursor returns to node 0 and
            // SkipAhead marks leading literals as filled again.
            foreach( MaskCharacterValue node in _nodes )
            {
                node.IsAssignedValue = false;
            }
            Position = 0;
            _positionFlag = MaskPosition.AtStart;
            SkipAhead();
        }

        public void Clear( int index )
        {
            Clear( index, 1 );
        }

        public void Clear( int start, int length )
        {
            if( !IsIndexInRange( start ) )
            {
                return;
            }

            // The first SkipBack runs from the current cursor; after ClearRight leaves the cursor
            // at start, the second moves it left across the run of literals and empty optional
            // nodes ending at start, clearing each and leaving the cursor on the leftmost one.
            SkipBack();
            ClearRight( start, length );
            SkipBack();
        }

        public void Replace( int position, char c )
        {
            if( !IsIndexInRange( position ) )
            {
                return;
            }

            Position = position;

            // Position was just set to position, so the search starts there; if nothing accepts c
            // the nodes are unchanged and the cursor stays at position.
            MaskCharacterValue node = GetNextAcceptingNode( c, position );
            if( node != null )
            {
                // Filling an optional node first clears every node from the cursor to the end,
                // since ClearRight clamps the int.MaxValue length to the node count.
                if( node.IsOptional )
                {
                    ClearRight( Position, int.MaxValue );
                }
                node.SetValue( c );
                Position = node.Index;

                if( Position < _nodes.Length )
                    Position = Position + 1;
                SkipAhead();
            }
        }

        /// <summary>
        /// Each character is tried at the current cursor; an accepted one advances it, a rejected
        /// one leaves it in place for the next character, and once the cursor reports past the end
        /// the remaining characters are ignored.
        /// </summary>
        public void Replace( int start, string s )
        {
            Position = start;
            foreach( char c in s )
            {
                Replace( Position, c );
            }
        }

        /// <summary>
        /// When the rightmost node holds data, the cursor moves one past it and SkipAhead moves it past
        /// any literals following.
        /// </summary>
        public void SetPositionToRightMostCharWithData()
        {
            // When no node is assigned this is 0, so the cursor goes to node 0 and does not
            // advance.
            int rightmostcharposition = GetRightMostPositionWithData();
            Position = rightmostcharposition;
            // if the node holds data, skip one ahead to account for last char.
            if( IsIndexInRange( rightmostcharposition ) && GetNode( rightmostcharposition ).IsAssignedValue )
            {
                Position = Position + 1;
                SkipAhead();
            }
        }
    }

    /// <summary>
    /// One mask position: the MaskCharacter rule it follows, its index in the node array, the
    /// character it holds and whether it has been filled.
    /// </summary>
    internal sealed class MaskCharacterValue
    {
        /// <summary>
        /// Character an editable node holds until it gets a value; literal nodes report their
        /// literal instead.
        /// </summary>
        public const char MaskChar = ' '; //default mask character in string.

        private MaskCharacter _character;
        private bool _isAssignedValue;
        private char _value;
        private int _nodeIndex;

        public MaskCharacterValue( MaskCharacter character, int index )
        {
            _character = character;
            _nodeIndex = index;
            _value = MaskChar;
        }

        internal int Index
        {
            get
            {
                return _nodeIndex;
            }
        }

        /// <summary>
        /// Uppercase is checked before lowercase, and both use the current UI culture's casing
        /// rules.
        /// </summary>
        public char Transform( char c )
        {
            if( IsUppercase )
            {
                return char.ToUpper( c, CultureInfo.CurrentUICulture );
            }
            else if( IsLowercase )
            {
                return char.ToLower( c, CultureInfo.CurrentUICulture );
            }
            else
            {
                return c;
            }
        }

        #region Properties

        public bool IsDisplayOnly
        {
            get
            {
                return _character.IsDisplayOnly;
            }
        }

        public bool IsLowercase
        {
            get
            {
                return _character.IsLowercase;
            }
        }

        public bool IsUppercase
        {
            get
            {
                return _character.IsUppercase;
            }
        }

        public bool IsOptional
        {
            get
            {
                return _character.IsOptional;
            }
        }

        public bool IsLiteral
        {
            get
            {
                return _character.IsLiteral;
            }
        }

        public bool IsInData
        {
            get
            {
                // Equivalent to not being a display-only literal: editable nodes and literals that
                // are not display-only belong in Value.
                return !IsLiteral || ( IsLiteral && !IsDisplayOnly );
            }
        }

        public bool IsAssignedValue
        {
            get
            {
                return _isAssignedValue;
            }
            set
            {
                _isAssignedValue = value;
            }
        }

        public char Value
        {
            get
            {
                // Literal nodes always report, and cache, their literal character, whatever was
                // stored before.
                if( _character.IsLiteral )
                {
                    _value = _character.LiteralValue;
                }

                return _value;
            }
            set
            {
                // The transformed character is stored only if the rule matches it; a rejected
                // character leaves the old value in place without error.
                char temp = Transform( value );

                if( CanAssignAsValue( temp ) )
                {
                    _value = temp;
                }
            }
        }

        public char CharSetName
        {
            get
            {
                return _character.CharacterSet.Name;
            }
        }

        #endregion

        public bool CanAssignAsValue( char c )
        {
            // Matching is done on the transformed character, so under an uppercase rule 'a' is
            // tested as 'A'.
            return _character.Matches( Transform( c ) );
        }

        public void SetValue( char c )
        {
            // The flag is set before the setter checks c; Mask calls this only on nodes returned
            // by GetNextAcceptingNode, which have already passed CanAssignAsValue.
            IsAssignedValue = true;
            Value = c;
        }

        public void Clear()
        {
            IsAssignedValue = false;
            // Literal nodes keep their character, which Value re-reads from the rule anyway;
            // editable nodes go back to a space.
            if( !IsLiteral )
            {
                _value = MaskChar;
            }
        }
    }

}
