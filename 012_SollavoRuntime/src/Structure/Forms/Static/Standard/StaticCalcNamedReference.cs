/*
 * A named reference held under a parent navigable that has a static calc form. Its id is the name,
 * which can be renamed through the key-change interface. Setting Reference notifies the parent's
 * calc form with this item's uniform id. It sits on the local-name axis and, having no children,
 * resolves any segment to itself.
 */
using Sollavo.Runtime.Reference;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
    public class StaticCalcNamedReference<TParentNavigable, TParentKey> : NavigableChildBase<TParentNavigable, TParentKey, string>, IStaticCalcNamedReference
        where TParentNavigable : INavigable<TParentKey>, IHasStaticCalcForm
        where TParentKey : System.IComparable<TParentKey>, System.IEquatable<TParentKey>
    {
        string _id;
        IReference _reference;

        public StaticCalcNamedReference(TParentNavigable parent, string name)
            : base(parent)
        {
            _id = name;
        }

        public override string Id
        {
            get { return _id; }
        }

        void ISupportsKeyChange<string>.ChangeKey(string newKey)
        {
            _id = newKey;
        }

        public IReference Reference 
        {
            get
            {
                return _reference;
            }

            set
            {
                _reference = value;
                // Runs after the store, so anything reading Reference during the notification sees
                // the new value. With no equality check, setting the same value again still
                // notifies.
                Parent.CalcForm.NotifyModelUpdated(UniformId);
            }
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.LocalName;
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            return this;
        }
    }
}
