/*
 * EntryTrigger describes a named list of actions tied to a package, module, form and entry path.
 * Triggers are built from XML configuration by LoadTrigger, which can copy a parent named in
 * inheritFrom and then applies add, remove and clear children to the actions and additional
 * values. LoadTrigger stores each result in a static registry keyed by name. Fire builds event
 * args from the fixed values plus entries resolved on the firing form copy, and then calls each
 * action in order. Write and Read store the fields in one fixed order, and Read accepts only a
 * fixed set of simple value types.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using FenteDor.Core;
using FenteDor.Forms.Properties;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    public class EntryTrigger
    {
        /// <summary>
        /// This registry is static and shared by every caller. AddTrigger fills it and
        /// LoadTrigger's inheritFrom lookup reads it, and a duplicate name throws on Add.
        /// </summary>
        private static Dictionary<string, EntryTrigger> _triggers = new Dictionary<string, EntryTrigger>();

        private string _name;

        private string _packageName;
        private string _moduleName;
        private string _formName;
        private string _entryName;

        private EntryTriggerClassification _classficiation;

        /// <summary>
        /// _actions holds the actions that Fire calls in list order. _additionalSpecifiedValues
        /// holds fixed values passed as they are. _additionalEntryValues holds three-part module,
        /// form and entry paths that are resolved to entries each time the trigger fires.
        /// </summary>
        private List<EntryAction> _actions = new List<EntryAction>();
        private Dictionary<string, object> _additionalSpecifiedValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string[]> _additionalEntryValues = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public EntryTrigger(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Copying from a parent makes new lists and dictionaries, so the child can add or remove
        /// items without changing the parent, although the action objects and values themselves are
        /// shared. These dictionary copies use the default case-sensitive comparer, not the
        /// parent's case-insensitive one.
        /// </summary>
        public EntryTrigger(string name, EntryTrigger parentTrigger)
        {
            _name = name;
            _packageName = parentTrigger.PackageName;
            _moduleName = parentTrigger.ModuleName;
            _formName = parentTrigger.FormName;
            _entryName = parentTrigger.EntryName;
            _actions = new List<EntryAction>(parentTrigger._actions);
            _additionalEntryValues = new Dictionary<string, string[]>(parentTrigger._additionalEntryValues);
            _additionalSpecifiedValues = new Dictionary<string, object>(parentTrigger._additionalSpecifiedValues);
        }

        public string Name
        {
            get
            {
                // An unnamed trigger gets a unique generated name on first read, and that name
                // then stays fixed.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = "UNNAMED_ENTRYTRIGGER_" + Guid.NewGuid().ToString("N");
                }
                return _name;
            }
        }

        public string PackageName
        {
            get { return _packageName; }
            // Null or empty values are ignored, so a missing attribute keeps a value inherited
            // from a parent trigger.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _packageName = value;
            }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _moduleName = value;
            }
        }

        public string FormName
        {
            get { return _formName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _formName = value;
            }
        }

        public string EntryName
        {
            get { return _entryName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _entryName = value;
            }
        }

        public EntryTriggerClassification Classficiation
        {
            get { return _classficiation; }
            set { _classficiation = value; }
        }

        /// <summary>
        /// A name matching an existing action in any letter case throws a configuration exception.
        /// A name that EntryAction.GetAction does not know falls back to EntryAction.Default.
        /// </summary>
        public EntryAction AddAction(string actionName)
        {
            foreach (EntryAction action in _actions)
            {
                if (string.Compare(action.Name, actionName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    throw ConfigurationHelper.CreateException(Resources.EntryTriggerDuplicateAction, actionName, Name);
                }
            }

            EntryAction a = EntryAction.GetAction(actionName);
            if (a == null)
            {
                a = EntryAction.Default;
            }

            return AddAction(a);
        }

        public void AddEntryValue(string valueName, string[] entryPath)
        {
            // A valueName that is already present throws from Dictionary.Add.
            _additionalEntryValues.Add(valueName, entryPath);
        }

        /// <summary>
        /// A colon-separated path is right-aligned over the trigger's own module, form and entry
        /// names. For example, with a trigger path M, F, E, "X" gives M,F,X, "G:X" gives M,G,X and
        /// "N:G:X" gives N,G,X, while four parts throw. The defaults are read when this runs, which
        /// is why LoadTrigger sets the path before loading child nodes.
        /// </summary>
        public void AddEntryValue(string valueName, string entryPath)
        {
            if(string.IsNullOrEmpty(entryPath))
            {
                throw new ArgumentNullException("entryPath");
            }

            string[] entryPathToSet = new string[] {ModuleName, FormName, EntryName};
            string[] entryPathSplit = entryPath.Split(new char[] { ':' });

            if(entryPathSplit.Length > 3)
            {
                throw ConfigurationHelper.CreateException(Resources.EntryTriggerIllegalEntryValue, Name);
            }

            int entryPathSetIndex = entryPathToSet.Length-1;
            for(int i=entryPathSplit.Length-1;i>=0;i--)
            {
                entryPathToSet[entryPathSetIndex] = entryPathSplit[i];
                entryPathSetIndex--;
            }

            AddEntryValue(valueName, entryPathToSet);
        }

        /// <summary>
        /// When a type name is given, the text is converted with Type.GetType and
        /// Convert.ChangeType in the invariant culture, so "5" with System.Int32 is stored as the
        /// int 5. A type that cannot be resolved throws, and so does a name already present.
        /// </summary>
        private void AddAdditionalValue(string valueName, string value, string typeName)
        {
            if (_additionalSpecifiedValues.ContainsKey(valueName))
            {
                throw ConfigurationHelper.CreateException(Resources.EntryTriggerDuplicateValue, valueName, Name);
            }

            if (!string.IsNullOrEmpty(typeName))
            {
                Type t = Type.GetType(typeName);
                if (t == null)
                {
                    throw ConfigurationHelper.CreateException(Resources.EntryTriggerAdditionalPropertyTypeResolutionFailed, typeName, valueName);
                }

                object o = Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
                AddAdditionalValue(valueName, o);
            }
            else
            {
                AddAdditionalValue(valueName, value);
            }
        }

        public  void AddAdditionalValue(string valueName, object value)
        {
            _additionalSpecifiedValues.Add(valueName, value);
        }

        /// <summary>
        /// The method applies add, remove and clear elements in document order. duplicateCheck
        /// mirrors _actions by name so that a remove can find the action instance. A remove of an
        /// unknown name is skipped, and elements with other names are ignored. Configuration
        /// exceptions pass through unchanged, while any other exception is wrapped together with
        /// the offending XML.
        /// </summary>
        private void LoadActions(XmlNode node)
        {
            //temporaily add the existing actions so we can check for duplciates.
            Dictionary<string, EntryAction> duplicateCheck = new Dictionary<string, EntryAction>(StringComparer.OrdinalIgnoreCase);
            foreach(EntryAction action in _actions)
            {
                duplicateCheck.Add(action.Name, action);
            }

            foreach(XmlNode child in node.ChildNodes)
            {
                try
                {
                    string actionName = string.Empty;
                    EntryAction nAction = null;
                    switch(child.Name)
                    {
                        //add
                        case "add":
                            actionName = ConfigurationHelper.GetAttributeValue(child, "name", true);
                            nAction = AddAction(actionName);
                            duplicateCheck.Add(nAction.Name, nAction);
                            break;
                        //remove
                        case "remove":
                            actionName = ConfigurationHelper.GetAttributeValue(child, "name", true);
                            if(!duplicateCheck.ContainsKey(actionName))
                            {
                                continue;
                            }

                            _actions.Remove(duplicateCheck[actionName]);
                            duplicateCheck.Remove(actionName);
                            break;
                        //clear
                        case "clear":
                            _actions.Clear();
                            duplicateCheck.Clear();
                            break;
                    }
                }
                catch(ConfigurationErrorsException)
                {
                    throw;
                }
                catch(Exception ex)
                {
                    throw ConfigurationHelper.CreateException("Exception while parsing EntryActions in {0}", ex, child.OuterXml);
                }
            }            
        }

        /// <summary>
        /// An entry-valued item takes its value from an entry, so type and value attributes are
        /// rejected. The name and entry attributes are both required.
        /// </summary>
        private void LoadEntryValue(XmlNode node)
        {
            if(node.Attributes["type"] != null)
            {
                throw ConfigurationHelper.CreateException(Resources.EntryTriggerIllegalAttribute, "type");
            }
            if(node.Attributes["value"] != null)
            {                                        
                throw ConfigurationHelper.CreateException(Resources.EntryTriggerIllegalAttribute, "value");
            }

            string valueName = ConfigurationHelper.GetAttributeValue(node, "name", true);
            string valueEntry = ConfigurationHelper.GetAttributeValue(node, "entry", true);

            AddEntryValue(valueName, valueEntry);
        }

        private void LoadAdditionalValue(XmlNode node)
        {
            string valueName = ConfigurationHelper.GetAttributeValue(node, "name", true);
            string value = ConfigurationHelper.GetAttributeValue(node, "value", true);
            string typeName = ConfigurationHelper.GetAttributeValue(node, "type", false);

            AddAdditionalValue(valueName, value, typeName);
        }

        /// <summary>
        /// An add element that has an entry attribute becomes an entry value, and any other add
        /// becomes a fixed value. Remove and clear act on both collections, so one name can be
        /// removed whichever kind it was.
        /// </summary>
        private void LoadAdditionalValues(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                try
                {
                    string nameAttr;
                    switch (child.Name)
                    {
                        case "add":
                            if (child.Attributes["entry"] != null)
                            {
                                LoadEntryValue(child);
                            }
                            else
                            {
                                LoadAdditionalValue(child);
                            }
                            break;
                        case "remove":
                            nameAttr = ConfigurationHelper.GetAttributeValue(child, "name", true);
                            _additionalSpecifiedValues.Remove(nameAttr);
                            _additionalEntryValues.Remove(nameAttr);
                            break;
                        case "clear":
                            _additionalSpecifiedValues.Clear();
                            _additionalEntryValues.Clear();
                            break;
                    }
                }
                catch (ConfigurationErrorsException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw ConfigurationHelper.CreateException("Exception while parsing EntryActions in {0}", ex, child.OuterXml);
                }
            }
        }

        private EntryAction AddAction(EntryAction action)
        {
            _actions.Add(action);
            return action;
        }

        private static bool TriggerReferencesSameModule(EntryTrigger trigger, string packageName, string moduleName)
        {
            // Both package and module must match, ignoring letter case.
            return string.Compare(packageName, trigger.PackageName, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(moduleName, trigger.ModuleName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// The method builds the action arguments. It starts from a copy of the fixed values, then
        /// resolves each entry path on the same form copy as the triggering entry. For a spawnable
        /// target, the triggering entry's copy is also used: firing from form copy 2, entry copy 3
        /// resolves to form copy 2, entry copy 3. A name present in both collections throws on Add.
        /// </summary>
        private EntryActionEventArgs BuildActionArgs(Binder binder, Entry entry, object oldValue, BinderUpdateResults results)
        {
            //get the hash table by copying existing properties.
            Dictionary<string, object> argHash = new Dictionary<string, object>(_additionalSpecifiedValues);

            int copy = entry.OwnerForm.Copy;
            foreach (KeyValuePair<string, string[]> kvp in _additionalEntryValues)
            {
                Entry e = binder.GetEntry(kvp.Value[0], kvp.Value[1], copy, kvp.Value[2]);
                //if we are expecting a spawnable entry to be part of this trigger, then make sure
                //we are directing at the correct copy.
                if (e.IsSpawnable)
                {
                    e = binder.GetEntry(kvp.Value[0], kvp.Value[1], copy, kvp.Value[2], entry.Copy);
                }

                argHash.Add(kvp.Key, e);
            }

            return new EntryActionEventArgs(binder, entry.OwnerForm, entry, oldValue, results, argHash);
        }

        /// <summary>
        /// The method scans the whole registry and returns the triggers whose package and module
        /// match the static data, ignoring letter case.
        /// </summary>
        internal static List<EntryTrigger> GetTriggersForModule(ModuleStaticData staticData)
        {
            string package = staticData.PackageName;
            string module = staticData.Name;

            List<EntryTrigger> results = new List<EntryTrigger>();
            foreach(EntryTrigger et in _triggers.Values)
            {
                if(TriggerReferencesSameModule(et, package, module))
                {
                    results.Add(et);
                }
            }

            return results;
        }

        /// <summary>
        /// When the trigger inherits, the four path attributes become optional, and any that are
        /// given replace the inherited ones. A classification is parsed with Enum.Parse, which is
        /// case-sensitive. The trigger is registered at the end, so a later trigger can inherit
        /// from it, and a duplicate name throws there.
        /// </summary>
        internal static EntryTrigger LoadTrigger(XmlNode node)
        {
            EntryTrigger result;

            string name = ConfigurationHelper.GetAttributeValue(node, "name", false);
            bool mustParseEntryPath = true;
            string inheritFrom = ConfigurationHelper.GetAttributeValue(node, "inheritFrom", false);
            EntryTrigger parentTrigger;
            if(!string.IsNullOrEmpty(inheritFrom))
            {
                if(!_triggers.TryGetValue(inheritFrom, out parentTrigger))
                {
                    throw ConfigurationHelper.CreateException(Resources.EntryTriggerMissingInheritedTrigger, node.OuterXml);
                }

                result = new EntryTrigger(name, parentTrigger);
                mustParseEntryPath = false;
            }
            else
            {
                result = new EntryTrigger(name);
            }

            result.PackageName = ConfigurationHelper.GetAttributeValue(node, "package", mustParseEntryPath);
            result.ModuleName = ConfigurationHelper.GetAttributeValue(node, "module", mustParseEntryPath);
            result.FormName = ConfigurationHelper.GetAttributeValue(node, "form", mustParseEntryPath);
            result.EntryName = ConfigurationHelper.GetAttributeValue(node, "entry", mustParseEntryPath);

            string classificationString = ConfigurationHelper.GetAttributeValue(node, "classification", false);
            if(!string.IsNullOrEmpty(classificationString))
            {
                result.Classficiation = (EntryTriggerClassification)Enum.Parse(typeof(EntryTriggerClassification), classificationString);
            }            

            // The path is already set at this point, so relative entry paths in additionalValues
            // are completed from it.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == "actions")
                {
                    result.LoadActions(child);
                }
                if (child.Name == "additionalValues")
                {
                    result.LoadAdditionalValues(child);
                }
            }

            AddTrigger(result);

            return result;
        }

        /// <summary>
        /// Actions run in list order, and the first exception stops the rest. The same results
        /// object that was passed in is returned.
        /// </summary>
        internal BinderUpdateResults Fire(Binder binder, Entry entry, object oldValue, BinderUpdateResults results)
        {
            EntryActionEventArgs args = BuildActionArgs(binder, entry, oldValue, results);
            foreach (EntryAction ea in _actions)
            {
                //let exceptions bubble up on purpose
                ea.Call(args);
            }

            return results;
        }

        /// <summary>
        /// The fields are written in the exact order Read expects: the path strings, the
        /// classification as an int, the action names, then both value collections, each preceded
        /// by its count.
        /// </summary>
        internal void Write(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(PackageName);
            writer.Write(ModuleName);
            writer.Write(FormName);
            writer.Write(EntryName);
            writer.Write((int)Classficiation);

            writer.Write(_actions.Count);
            foreach(EntryAction ea in _actions)
            {
                writer.Write(ea.Name);
            }
            writer.Write(_additionalEntryValues.Count);

            BinaryFormatter bf = new BinaryFormatter();
            foreach(KeyValuePair<string, string[]> avalue in _additionalEntryValues)
            {
                bf.Serialize(writer.BaseStream, avalue.Key);
                bf.Serialize(writer.BaseStream, avalue.Value);
            }

            writer.Write(_additionalSpecifiedValues.Count);
            foreach(KeyValuePair<string, object> bvalue in _additionalSpecifiedValues)
            {
                bf.Serialize(writer.BaseStream, bvalue.Key);
                bf.Serialize(writer.BaseStream, bvalue.Value);
            }
        }

        /// <summary>
        /// This does not add the trigger to the static registry. Action names pass through
        /// AddAction, so an unknown name becomes EntryAction.Default.
        /// </summary>
        internal static EntryTrigger Read(BinaryReader reader)
        {
            string name = reader.ReadString();
            EntryTrigger result = new EntryTrigger(name);
            result.PackageName = reader.ReadString();
            result.ModuleName = reader.ReadString();
            result.FormName = reader.ReadString();
            result.EntryName = reader.ReadString();
            result.Classficiation = (EntryTriggerClassification)reader.ReadInt32();

            int actionCount = reader.ReadInt32();
            for(int i=0;i<actionCount;i++)
            {
                string actionName = reader.ReadString();
                result.AddAction(actionName);
            }

            BinaryFormatter bf = new BinaryFormatter();
            bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            // The binder limits which types Deserialize may create for keys and values, as
            // described on AdditionalValueBinder.
            bf.Binder = new AdditionalValueBinder();
            int additionalEntryValueCount = reader.ReadInt32();
            for(int i=0;i<additionalEntryValueCount;i++)
            {
                string key = (string)bf.Deserialize(reader.BaseStream);
                string[] value = (string[])bf.Deserialize(reader.BaseStream);
                result.AddEntryValue(key, value);
            }

            int additionalValueCount = reader.ReadInt32();
            for(int i=0;i<additionalValueCount;i++)
            {
                string key = (string)bf.Deserialize(reader.BaseStream);
                object value = bf.Deserialize(reader.BaseStream);
                result.AddAdditionalValue(key, value);
            }            

            return result;
        }

        public static void AddTrigger(EntryTrigger result)
        {
            // A trigger whose name is already registered throws ArgumentException.
            _triggers.Add(result.Name, result);
        }

        /// <summary>
        /// Deserialization is limited to the listed types, matched by full name and only when the
        /// assembly name starts with mscorlib. Any other type throws SerializationException, which
        /// ends Read.
        /// </summary>
        private sealed class AdditionalValueBinder : SerializationBinder
        {
            private static readonly Dictionary<string, Type> _allowedTypes = CreateAllowedTypes();

            private static Dictionary<string, Type> CreateAllowedTypes()
            {
                Type[] types = new Type[]
                {
                    typeof(string), typeof(string[]), typeof(bool), typeof(char), typeof(sbyte), typeof(byte),
                    typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong),
                    typeof(float), typeof(double), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid)
                };

                Dictionary<string, Type> result = new Dictionary<string, Type>(StringComparer.Ordinal);
                foreach (Type t in types)
                {
                    result[t.FullName] = t;
                }
                return result;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type t;
                if (assemblyName != null
                    && assemblyName.StartsWith("mscorlib", StringComparison.OrdinalIgnoreCase)
                    && typeName != null
                    && _allowedTypes.TryGetValue(typeName, out t))
                {
                    return t;
                }

                throw new SerializationException("The type " + typeName + " is not allowed in an entry trigger value.");
            }
        }
    }        
}
