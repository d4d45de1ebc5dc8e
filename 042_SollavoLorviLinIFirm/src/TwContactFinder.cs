/*
 * Copies contact data between a tax return binder and an iFirm Contact using the XML map file
 * whose path is checked in the constructor. FindDefinitions turns each map definition for the
 * binder's package type into a ContactDefinition, keyed by Contact property name, and names it
 * "PackageType:EntityType". Extract later reads the package part of that name back, and Apply and
 * Extract both cast the definition back to ContactDefinition<DefinitionField>. Apply writes
 * property values into form entries and Extract reads them back, always on form copy 0 and entry
 * copy 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Sollavo.iFirm.Client.Contacts;
using Sollavo.LorviLin.IFirm.Model;

namespace Sollavo.LorviLin.IFirm
{
	/// <inheritdoc cref="IContactFinder{TExternalContact}"/>
	public class TwContactFinder : IContactFinder<ITaxReturnBinder>
	{
		/// <summary>
		/// Apply writes dates in this format, and Extract parses them with the en-US culture, so 7
		/// March 1980 becomes "03/07/1980" and reads back as the same date.
		/// </summary>
		private const string _dtFormatPattern = "MM/dd/yyyy";

		private string _mapFilePath;
		private string[] _DateFields = new[] {nameof(Contact.DateOfBirth), nameof(Contact.DateOfDeath), nameof(Contact.LastChangedUtc)};

		/// <summary>
		/// Create a TwContactFinder
		/// </summary>
		/// <param name="mapFilePath">A valid path to xml mapping definition file</param>
		public TwContactFinder(string mapFilePath)
		{
			// The file's existence is checked only here; later reads use the stored path as is.
			if (!File.Exists(mapFilePath)) {
				throw new FileNotFoundException("iFirm definition map file not found " + mapFilePath);
			}

			_mapFilePath = mapFilePath;
		}

		/// <inheritdoc />
		public string MapFilePath => _mapFilePath;

		/// <inheritdoc />
		public IEnumerable<ContactDefinition> FindDefinitions(ITaxReturnBinder source)
		{
			// The query is part of an iterator, so TwContactDefinitions.Build runs on the stored
			// path only when enumeration starts, and again on each new enumeration. Package types
			// are compared ignoring case.
			IEnumerable<Definition> definitions = from d in TwContactDefinitions.Build(_mapFilePath).Definitions where d.PackageType.Equals(source.PackageTypeStr, System.StringComparison.CurrentCultureIgnoreCase) select d;
			foreach (var def in definitions) {
				// Extract splits this name on ':' and uses the first part to set the contact's
				// entity type.
				ContactDefinition<DefinitionField> contactDef = new ContactDefinition<DefinitionField>($"{def.PackageType}:{def.EntityType}");
				if (def.Fields != null) { // no master fields [null]
					foreach (var field in def.Fields) {
						contactDef.PropertyToCellMappings.Add(field.Name, field);
					}
				}
				yield return contactDef;
			}
		}

		/// <inheritdoc />
		public void Apply(ITaxReturnBinder destination, Contact contact, ContactDefinition definition)
		{
			System.Type contactType = contact.GetType();
			// The cast needs a definition produced by FindDefinitions.
			var typedDefinition = (ContactDefinition<DefinitionField>)definition;
			foreach (var kvp in typedDefinition.PropertyToCellMappings) {
				PropertyInfo propInfo = contactType.GetProperty(kvp.Key);
				if (propInfo == null) { // property name in map file does not exist in contact type - just go on
					continue;
				}

				var cellRef = kvp.Value;
				if (cellRef != null) {
					var cellText = string.Empty;
					// Only DateTime? properties are formatted as dates; every other mapped
					// property is read as a string.
					if (propInfo.PropertyType == typeof(DateTime?)) {
						DateTime? dateValue = (DateTime?)propInfo.GetValue(contact);
						if (dateValue.HasValue) {
							// A null date leaves cellText empty, so the form entry is cleared
							// rather than skipped.
							if (DateTime.TryParse(dateValue.ToString(), out DateTime date)) {
								cellText = date.ToString(_dtFormatPattern, CultureInfo.InvariantCulture);
							} else {
								cellText = string.Empty;
							}
						}
					} else {
						cellText = (string)propInfo.GetValue(contact);
					}

					if (cellText == null) {
						cellText = string.Empty;
					}

					// A null cellText has already been turned into an empty string, so each mapped
					// cell is always written.
					destination.SetFormEntry(cellRef.FormName, 0, cellRef.FormEntryName, 0, cellText);
				}
			}
		}

		/// <inheritdoc />
		public Contact Extract(ITaxReturnBinder source, ContactDefinition definition)
		{
			var contact = new Contact();
			System.Type contactType = contact.GetType();

			contact.EntityType = definition.Name.Split(':')[0];
			// The package part is matched with exact spelling. For example, "SCorp" gives
			// PackageType.SCorp and then "S-Corporation", and "Fiduciary" gives "Other". A name
			// missing from the table gives PackageType.None and then an empty string, and
			// EmplBenefit maps to null.
			contact.EntityType = contact.EntityType.PackageTypeFromPackageTypeString().IFirmEntityTypeFromPackageType();

			var typedDefinition = (ContactDefinition<DefinitionField>)definition;
			foreach (var kvp in typedDefinition.PropertyToCellMappings) {
				PropertyInfo propInfo = contactType.GetProperty(kvp.Key);

				if (propInfo == null) { // property name in map file does not exist in contact type - just go on
					continue;
				}

				var cellRef = kvp.Value;
				if (cellRef != null) {
					// A missing entry, a null value or empty text leaves the property at its
					// default instead of clearing it.
					var entryValue = source.GetFormEntry(cellRef.FormName, 0, cellRef.FormEntryName, 0);
					if (entryValue != null) {
						var cellValue = entryValue.Value;
						if (cellValue != null) {
							var cellText = cellValue.ToString();
							if (!string.IsNullOrEmpty(cellText)) {
								if (propInfo.PropertyType == typeof(DateTime?)) {
									// This is the en-US counterpart of the MM/dd/yyyy text written
									// by Apply.
									if (DateTime.TryParse(cellText, CultureInfo.CreateSpecificCulture("en-US"), DateTimeStyles.None, out DateTime dt)) {
										propInfo.SetValue(contact, dt);
									} else {
										// if not parsable as a data then null it out.
										//  It cannot be "safely" set to empty string
										//  because the iFirm code would/could attempt to parse it as DateTime?
										propInfo.SetValue(contact, null);
									}
								} else {
									propInfo.SetValue(contact, cellText);
								}
							}
						}
					}
				}
			}

			return contact;
		}
	}
}
