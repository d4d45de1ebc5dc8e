/*
 * Holds a set of registered features compared through Feature.Comparer, and adding another feature
 * drops the None placeholder. Sets are filled through the internal Add methods and then frozen,
 * which cannot be undone, so both Create and Read hand back read-only sets. Write streams a set as
 * a count followed by scope and value pairs. Read turns each pair back into a registered Feature
 * through FeatureRegistry. A serialization binder alongside rebuilds type names from an assembly's
 * simple name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Wintellect.PowerCollections;

namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// A set of feature keys.  Features are registered using the
    /// <code>FeatureRegistry</code> class.
    /// </summary>
    public class Features: IEnumerable<Feature>
    {
        /// <summary>
        /// Read only when None is created, so assigning a new value later does not change None's
        /// scope.
        /// </summary>
        public static int DefaultScope = 0;

        public static Feature None = new Feature( "Default.None", DefaultScope, 0 );

        /// <summary>
        /// Membership and Contains go through Feature.Comparer rather than Feature's own equality;
        /// enumeration, ToString and Write all follow this set's order.
        /// </summary>
        private Set<Feature> _data = new Set<Feature>( Feature.Comparer );

        /// <summary>
        /// Once true, both Add overloads throw, and the Frozen setter refuses to set it back to
        /// false.
        /// </summary>
        private bool _frozen;

        /// <summary>
        /// Adds every item, then drops None whenever the result holds two or more features; e.g.
        /// adding {None, A} to an empty set leaves {A}, while a lone None is kept.
        /// </summary>
        internal void Add( IEnumerable<Feature> items )
        {
            if( this.Frozen )
            {
                throw new FeatureException( Properties.Resources.FeaturesFrozenAddingNewFeaturesNotPermitted );
            }

            _data.AddMany( items );

            if( _data.Count > 1 )
            {
                _data.Remove( None ); // "Default.None" cannot be a part of a larger features group.
            }
        }

        /// <summary>
        /// Any feature other than None evicts None, so Add(A) on {None} leaves {A}; adding None
        /// itself removes nothing.
        /// </summary>
        internal void Add( Feature feature )
        {
            if( this.Frozen )
            {
                throw new FeatureException( Properties.Resources.FeaturesFrozenAddingNewFeaturesNotPermitted );
            }

            _data.Add( feature );

            if( feature != Features.None )
            {
                _data.Remove( None ); // "Default.None" cannot be a part of a larger features group.
            }
        }

        /// <summary>
        /// Layout is an Int32 count followed by an Int32 scope and an Int32 value per feature, the
        /// exact order Read consumes.
        /// </summary>
        internal void Write( BinaryWriter writer )
        {
            writer.Write( _data.Count );

            foreach( Feature feature in _data )
            {
                writer.Write( feature.Scope );
                writer.Write( feature.Value );
            }
        }

        /// <summary>
        /// Each pair is resolved to a registered Feature rather than rebuilt, and the result is
        /// frozen so loaded sets cannot be extended.
        /// </summary>
        internal static Features Read( BinaryReader reader )
        {
            Features features = new Features();
            int count = reader.ReadInt32();

            for( int i = 0; i < count; ++i )
            {
                int scope = reader.ReadInt32();
                int value = reader.ReadInt32();
                features.Add( Features.GetFeature( scope, value ) );
            }

            features.Frozen = true;
            return features;
        }

        public int Count
        {
            get
            {
                return _data.Count;
            }
        }

        public bool Frozen
        {
            get
            {
                return _frozen;
            }
            set
            {
                // Only the true-to-false transition is rejected; setting true again, or false
                // while unfrozen, is allowed.
                if( (_frozen == true) && ( value == false ) )
                {
                    throw new FeatureException( Properties.Resources.UnfreezingFeaturesNotPermitted );
                }

                _frozen = value;
            }
        }

        public bool Contains( Feature feature )
        {
            return _data.Contains( feature );
        }

        public bool Contains( params Feature[] args )
        {
            return this.Contains( Features.CreateSet( args ) );
        }

        /// <summary>
        /// True when at least one member is shared, not when all are; e.g. {A,B} against {B,C}
        /// gives true, against an empty set false.
        /// </summary>
        public bool Contains( Set<Feature> featureSet )
        {
            return _data.Intersection( featureSet ).Count > 0;
        }

        public Collection<Feature> GetFeatures()
        {
            Collection<Feature> features = new Collection<Feature>();

            foreach( Feature feature in _data )
            {
                features.Add( feature );
            }

            return features;
        }

        public static Set<Feature> CreateSet( params Feature[] args )
        {
            return new Set<Feature>( 
                args, Feature.Comparer );
        }

        /// <summary>
        /// A null args gives an empty set that is frozen.
        /// </summary>
        public static Features Create( params Feature[] args )
        {
            // Args pass through the single-feature Add, so None is dropped as soon as a different
            // feature arrives.
            Features instance = new Features();
            if( args != null )
            {
                foreach( Feature feature in args )
                {
                    instance.Add( feature );
                }
            }
            instance.Frozen = true;
            return instance;
        }

        public override string ToString()
        {
            // Joins names with commas and no spaces, e.g. "A,B"; an empty set gives an empty
            // string.
            string[] names = Array.ConvertAll<Feature, string>(
                _data.ToArray(),
                delegate( Feature f )
                {
                    return f.Name;
                }
            );

            return string.Join( ",", names );
        }

        public static void RegisterFeatures( int scope, Type type )
        {
            FeatureRegistry.RegisterFeatures( scope, type );
        }

        public static Feature GetFeature( int scope, int value )
        {
            return FeatureRegistry.GetFeature( scope, value );
        }


        #region IEnumerable<Feature> Members

        public IEnumerator<Feature> GetEnumerator()
        {
            return _data.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return  _data.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// A type binder used during binary deserialization
    /// to provide the original type versus the types being 
    /// shipped outside of a service boundary
    /// </summary>
    internal sealed class SerializationTypeAdaptor : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Keeps only the text before the first comma of assemblyName, its simple name, and passes
        /// "typeName, simpleName" to Type.GetType; version and culture parts are discarded, and a
        /// type that cannot be found is returned as null.
        /// </summary>
        public override Type BindToType( string assemblyName, string typeName )
        {
            Type typeToDeserialize = null;

            try
            {
                String assemblyToLocate = assemblyName.Split( ',' )[0];
                String assemblyFullName = string.Format( 
                    System.Globalization.CultureInfo.InvariantCulture, 
                    "{0}, {1}",  typeName, assemblyToLocate );

                typeToDeserialize = Type.GetType( assemblyFullName );
            }
            catch ( Exception )
            {
                throw;
            }
            return typeToDeserialize;
        }

    }
}
