/*
 * Walks a SignixParticipantCollection by position, handing out each participant as a
 * MemberInfoType. MoveNext advances an index that starts at -1 and caches the element it reaches,
 * which Current then returns. HasNext peeks one step ahead without moving. Count and the indexer
 * are read on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Sollavo.Taxes.eSignature.Signix.Model.Extensions;
using Sollavo.Taxes.eSignature.Signix.Proxy;


namespace Sollavo.Taxes.eSignature.Signix.Model
{
    [ComVisible(true)]
    [Guid("CECD8E42-5C7D-431F-A8F7-53E370AC410C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SignixEnumerator : IEnumerator<MemberInfoType>
    {
        private SignixParticipantCollection collection;

        /// <summary>
        /// The value -1 means before the first participant, so the first MoveNext lands on index 0.
        /// </summary>
        private int currentIndex;
        private MemberInfoType currentMember;

        public SignixEnumerator(SignixParticipantCollection collection)
        {
            this.collection = collection;
            currentIndex = -1;
            currentMember = null;
        }

        public MemberInfoType Current
        {
            get 
            {
                return currentMember; 
            }
        }

        object IEnumerator.Current
        {
            get 
            {
                return Current;
            }
        }

        /// <summary>
        /// Reports whether MoveNext would return another participant, without moving the index
        /// or updating Current.
        /// </summary>
        public bool HasNext()
        {
            if (currentIndex + 1 >= collection.Count)
            {
                return false;
            }

            return true;
        }

        public bool MoveNext()
        {
             
            // The index is incremented before the bound check. With Count 2, successive calls move
            // it to 0, 1, then 2, and the third call returns false. After that, Current still
            // holds the last member read.
            if (++currentIndex >= collection.Count)
            {
                return false;
            }

            currentMember = collection[currentIndex];
            return true;
        }

        public void Reset()
        {
            currentIndex = -1;
        }

        public void Dispose() 
        {          
        }
    }
}
