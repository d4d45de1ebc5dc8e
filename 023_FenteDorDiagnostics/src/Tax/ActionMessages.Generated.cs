/*
 * Exposes localized action messages through one shared ResourceManager, built once in the static
 * constructor over the resource set FenteDor.Diagnostics.Tax.ActionMessages in this class's
 * assembly. Each named property looks up its key on every access, using the current UI culture.
 * The binder actions read these properties and pass some of them to String.Format with their own
 * arguments.
 */
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace FenteDor.Diagnostics.Tax
{
public sealed class ActionMessages 
{
	private static readonly ActionMessages _instance;

	private ResourceManager _resMgr;
	private ActionMessages()
	{
		_resMgr = new ResourceManager("FenteDor.Diagnostics.Tax.ActionMessages", this.GetType().Assembly);
	}

	static ActionMessages() 
	{
		_instance = new ActionMessages();
	} 

	/// <summary>
	/// Looks the key up for the given culture; the ResourceManager falls back through parent
	/// cultures and returns null when no resource set holds the key.
	/// </summary>
	public static string GetString(CultureInfo ci, string name)
	{
		return _instance._resMgr.GetString(name, ci);
	}

	/// <summary>
	/// Passing null as the culture makes the ResourceManager use the current UI culture.
	/// </summary>
	public static string GetString(string name)
	{
		return _instance._resMgr.GetString(name, null);
	}

	public static string GetString(CultureInfo culture, string name, params object[] args)
	{
		string str = _instance._resMgr.GetString(name, culture);
		// Formats only when arguments are given, so a call without arguments returns the raw text
		// with any braces left as they are.
		if (args != null && args.Length > 0)
		{
			return string.Format(culture, str, args);
		}
		return str;
	}

    public static string UnregisteredReturn
    { 
		get { return GetString("UnregisteredReturn"); } 
	}
    public static string UnauthorizedReturn
    { 
		get { return GetString("UnauthorizedReturn"); } 
	}
    public static string AcceptedReturn
    { 
		get { return GetString("AcceptedReturn"); } 
	}
    public static string PendingReturn
    { 
		get { return GetString("PendingReturn"); } 
	}
    public static string PaperReturn
    { 
		get { return GetString("PaperReturn"); } 
	}
    public static string MailToIRS
    { 
		get { return GetString("MailToIRS"); } 
	}
    public static string NoEFileErrors
    { 
		get { return GetString("NoEFileErrors"); } 
	}
    public static string EFileErrorsDetected
    { 
		get { return GetString("EFileErrorsDetected"); } 
	}
    public static string ReturnIsNotEFilable
    { 
		get { return GetString("ReturnIsNotEFilable"); } 
	}
    public static string FederalEFileNotMade
    { 
		get { return GetString("FederalEFileNotMade"); } 
	}
    public static string NoStateReturnsAvailable
    { 
		get { return GetString("NoStateReturnsAvailable"); } 
	}
    public static string EFileOptionNotAvailable
    { 
		get { return GetString("EFileOptionNotAvailable"); } 
	}
    }
}
