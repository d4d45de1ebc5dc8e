namespace Sollavo.Runtime.Utility
{
	// interface representing a singly linked list node that exposes its
	// next link, which belongs to the list it is in

	public interface IIntrusiveSinglyLinkedListNode<T> where T: IIntrusiveSinglyLinkedListNode<T>
	{
		T NextNode { get; set; }
	}
}
