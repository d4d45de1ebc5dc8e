/*
 * Loads per-state e-file capabilities once from an XML resource embedded in the assembly and
 * serves them by agency id. The private constructor runs for the single static instance. It
 * deserializes the resource into StateCapabilities and turns each state's string fields into a
 * StateProperties entry keyed by the state's ID. TaxUtilities calls GetStateProperties to classify
 * states as federal-state, standalone or able to e-file.
 */
namespace FenteDor.Diagnostics.Tax
{
	using System;
	using System.Reflection;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Collections;
	using System.IO;

	using FenteDor.Taxes.ElectronicFiling;

	public sealed class StateCapabilitiesFactory
	{ 
		// hashtable containing state capabilities for all state
		private Hashtable _stateCapabilities;
        
		// Private methods used for hash table initializations
		private static EFileAgencyTarget DecodeEFileType(string efileType)
		{
			// Matching ignores case under the invariant culture. For example, "fed/state" gives
			// FederalState, "Stand Alone" gives StandAloneState, and any other value, including
			// null, gives None.
			if (String.Compare(efileType, "Fed/State", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
			{
				return EFileAgencyTarget.FederalState;
			}
			else if (String.Compare(efileType, "STAND ALONE", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
			{
				return EFileAgencyTarget.StandAloneState;
			}
			else
			{
				return EFileAgencyTarget.None;
			}
		}

		private void LoadStateData()
		{
			// Create a new hashtable instance
			_stateCapabilities = new Hashtable();

			Assembly assembly = Assembly.GetAssembly(this.GetType());
			// The resource name is the full name of StateCapabilities followed by .xml, so the
			// embedded file must be named that way.
			string resourceName = typeof(StateCapabilities).FullName + ".xml";
			using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
			{
				XmlTextReader reader = new XmlTextReader(resourceStream);
				// Setting a null resolver stops the reader from resolving external references
				// while parsing.
				reader.XmlResolver = null;
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(StateCapabilities));
                
					StateCapabilities returns = (StateCapabilities)serializer.Deserialize(reader);
					foreach (StateCapabilitiesStateData state in returns.Items)
					{
						StateProperties stateProperty = new StateProperties();
						stateProperty.AgencyId = state.ID;
						stateProperty.EFileAgencyTarget = DecodeEFileType(state.EfileType);
						// Each flag is true only when the text is yes in any case; an empty, null
						// or other value gives false.
						stateProperty.StateOnlyAllow = String.Compare(state.SOFiling, "yes", true, System.Globalization.CultureInfo.InvariantCulture) == 0;
						stateProperty.RejectAllow = String.Compare(state.Reject, "yes", true, System.Globalization.CultureInfo.InvariantCulture) == 0;
						stateProperty.NonResidentAllow = String.Compare(state.NonRes, "yes", true, System.Globalization.CultureInfo.InvariantCulture) == 0;
						stateProperty.PartYearResAllow = String.Compare(state.PYRes, "yes", true, System.Globalization.CultureInfo.InvariantCulture) == 0;
						stateProperty.StateOnlyNonResidentAllow = String.Compare(state.SONonRes, "yes", true, System.Globalization.CultureInfo.InvariantCulture) == 0;

						// A duplicate state ID makes Add throw during the static initialization,
						// so the type cannot be used.
						_stateCapabilities.Add(stateProperty.AgencyId, stateProperty);
					}
				}
				finally
				{
					reader.Close();
				}
			}
		}

		private static readonly StateCapabilitiesFactory _instance = new StateCapabilitiesFactory();
	    
		// private constructor so we make this explicit singleton
		private StateCapabilitiesFactory()
		{
			LoadStateData();
		}

		// Holds hash table "instace" of a certain state through agency id
		public static StateProperties GetStateProperties(string agencyId)
		{
			// An unknown id returns null, and the TaxUtilities callers treat null as not
			// supported.
			return _instance._stateCapabilities[agencyId] as StateProperties;
		}
	}


}
