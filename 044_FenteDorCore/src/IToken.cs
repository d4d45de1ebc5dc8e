/*
 * Describes one matched token: its names, its format details, and the matched text with its start
 * and length.
 */
namespace FenteDor.Core
{
  public interface IToken
  {
    string DispatchName { get; }
    
    string TokenName { get; }
    
    string AlignmentSpecifier { get; }
    
    string FormatString { get; }

    string MatchText { get; }

    int MatchStart { get; }

    int MatchLength { get; }
    

    string StandardFormatString { get; }

  }
}
