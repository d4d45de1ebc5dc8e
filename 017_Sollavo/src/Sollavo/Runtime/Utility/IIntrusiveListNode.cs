namespace Sollavo.Runtime.Utility
{
	// interface representing a doubly linked list node that exposes its
	// next and previous links so that it can be inserted into an arbitrary
	// linked list and does not itself own its links, allowing you to insert
	// something into multiple lists
	
	public interface IIntrusiveListNode<T> where T: IIntrusiveListNode<T>
	{
		// allows subsequent ability to find the next node in the list
		T NextNode
		{
			// Links belong to the list and are set by it. Splicing must update the neighbours'
			// links too.
			get; set;
		}

		// allows subsequent ability to find the previous node in the list
		T PrevNode
		{
			// At either end of the list this is presumably null or a sentinel node, as the list
			// chooses.
			get; set;
		}
	};
}
