/*
 * Gives a named pool of runtime values a place in the uniform-id tree. The delegated id built over
 * this object takes its owner as parent, the simple-container axis, and the pool name as its
 * value. Ids for entries are made as portable children of that id. DataPool exposes the wrapped
 * dictionary itself, so writes through it change the dictionary the caller passed in.
 */
using System.Collections.Generic;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Transformation
{
    public class DataPoolWrapper : IHasUniformId, ISupportDelegatedUniformId
    {
        private readonly IUniformId _owner;
        private readonly string _name;
        private readonly IDictionary<string, RuntimeValue> _dataPool;
        private readonly IUniformId _uniformId;

        public DataPoolWrapper(IUniformId owner, string name, IDictionary<string, RuntimeValue> dataPool)
        {
            _owner = owner;
            _name = name;
            _dataPool = dataPool;
            _uniformId = new DelegatedUniformId(this);
        }

        public IDictionary<string, RuntimeValue> DataPool => _dataPool;

        public IUniformId UniformId => _uniformId;

        public IUniformId GetUniformIdParent()
        {
            return _owner;
        }

        public UniformIdAxis GetUniformIdAxis()
        {
            return Sollavo.Core.UniformId.UniformId.SimpleContainerUniformIdAxis;
        }

        public object GetUniformIdValue()
        {
            return _name;
        }

        public IUniformId CreateChildId(IUniformIdSegment segment)
        {
            return _uniformId.CreatePortableId(segment);
        }

    }

}
