/*
 * Sends trace output to a Windows event log as entries of one fixed type. The constructor parses a
 * configuration string of key=value pairs separated by semicolons, opens the named log, and
 * registers the source when it is missing. It falls back to the Application source whenever
 * checking or creating the source fails. Write forwards trimmed text to WriteLine, which writes
 * one entry per call.
 */
using System;
using System.Diagnostics;
using System.Security;

namespace Sollavo.Aldeno.Utils
{
    public class EventLogListenerEx : TraceListener
    {
        private EventLog _eventLog;
        private EventLogEntryType _logType;

        private string _EventLogName = "Application";
        private string _EventLogSource = "Application";
        private string _EventLogType = "Information";

        public EventLogListenerEx( string logType )
        {
            // The keys log, source and type are matched case-insensitively, and any other key is
            // ignored; a recognised key without '=' throws on current[1]. For example
            // "log=X;source=Y;type=Warning" sets all three, while unset values stay Application,
            // Application and Information.
            foreach( string keyvalue in logType.Split( ';' ) )
            {
                string[] current = keyvalue.Split( '=' );

                if( current[0].ToLower() == "log" )
                {
                    _EventLogName = current[1];
                }
                else if( current[0].ToLower() == "source" )
                {
                    _EventLogSource = current[1];
                }
                else if( current[0].ToLower() == "type" )
                {
                    _EventLogType = current[1];
                }
            }

            _eventLog = new EventLog( _EventLogName );

            // If the source is not registered, we need to create it
            // We need to wrap the access to a try create because it will throw a security exception
            // if the source already exists, but the current user does not have enough privileges
            // to change the configuration of the log (needed to check if the source is registered).
            bool registered;
            try
            {
                registered = EventLog.SourceExists( _EventLogSource );
            }
            catch(SecurityException)
            {
                Trace.WriteLine( "Not enough credentials to create an event source - switching to Application." );
                registered = true;
			    _EventLogSource = "Application";
            }
            catch ( Exception ex )
            {
                Trace.WriteLine( "Unexpected exception while checking for an event source: " + ex.ToString() );
                registered = true;
                _EventLogSource = "Application";
            }

            if( !registered )
            {
                try
                {
                    EventLog.CreateEventSource( _EventLogSource, _EventLogName );
                    ConfigureEventLog( _EventLogName );
                }
                catch ( SecurityException )
                {
                    Trace.WriteLine( "Not enough credentials to create an event source - switching to Application." );
                    _EventLogSource = "Application";
                }
                catch ( Exception ex )
                {
                    Trace.WriteLine( "Unexpected exception while creating an event source: " + ex.ToString() );
                    _EventLogSource = "Application";
                }
            }

			_eventLog.Source = _EventLogSource;
            // Enum.Parse is case-sensitive here, so the type value must exactly match an
            // EventLogEntryType name such as Warning or Error, or the constructor throws.
            _logType = (EventLogEntryType)Enum.Parse( typeof( EventLogEntryType ), _EventLogType );
        }

        private void ConfigureEventLog( string eventLogName )
        {
        }

        public override void Write( string message )
        {
            string trimmed = message.Trim();
            // Whitespace-only text and text ending in ':' produce no entry; anything else becomes
            // its own entry, trimmed.
            if(trimmed.Length > 0 && trimmed[trimmed.Length-1] != ':')
            {                
                WriteLine( trimmed );
            }
        }

        public override void WriteLine( string message )
        {
            _eventLog.WriteEntry( message, _logType );
        }
    }
}
