/*
 * Base for design-time wrappers that hand out a fixed read-only instance through Read and a
 * freshly prepared instance through Write. Write calls the factory on every access, lets the
 * subclass initialize the result, keeps it in Inner and returns it. The nested class forwards Read
 * and Write to its wrapper for use by derived inner types.
 */
using System;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public abstract class TrampolineBase<T>
    {
        private readonly Func<T> _factory;
        private readonly T _readOnlyImp;

        /// <summary>
        /// The constructor is internal, so derived types must live in the same assembly.
        /// </summary>
        internal TrampolineBase(Func<T> factory, T readOnlyImp)
        {
            _factory = factory;
            _readOnlyImp = readOnlyImp;
        }

        protected T Inner
        {
            get;
            set;
        }

        public T Read
        {
            get
            {
                return _readOnlyImp;
            }
        }

        public T Write
        {
            get
            {
                // Reading Write twice calls the factory twice, and Inner then holds the object
                // from the second call.
                var single = _factory();

                InitializeObject(single);

                Inner = single;

                return Inner;
            }
        }

        protected abstract void InitializeObject(T inner);

        public class TrampolineBaseInner
        {
            private readonly TrampolineBase<T> _wrapper;

            public TrampolineBaseInner(TrampolineBase<T> wrapper)
            {
                _wrapper = wrapper;
            }

            protected T Read
            {
                get
                {
                    return _wrapper.Read;
                }
            }

            protected T Write
            {
                get
                {
                    return _wrapper.Write;
                }
            }
        }
    }
}
