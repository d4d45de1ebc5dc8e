/*
 * An array-backed stack used while walking formulas in postfix order, with a read-only view type
 * so a function's arguments can be read in place without copying. It starts with 20 slots and
 * doubles when full, and each popped slot is reset to default so it no longer holds the value.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sollavo.Runtime.Formulas
{
  public class FormulaVisitingStack<TValue> : IFormulaVisitingStack<TValue>
  {
    /// <summary>
    /// A fixed window over the stack's array in which index 0 is the deepest viewed item; it reads
    /// the live array, so it holds only until those slots are popped or overwritten.
    /// </summary>
    public class FormulaVisitingStackView<TVal> : IList<TVal>
    {
      private readonly TVal[] _stack;
      private readonly int _startIndex;
      private readonly int _count;

      public FormulaVisitingStackView(TVal[] stack, int start, int count)
      {
        _stack = stack;
        _startIndex = start;
        _count = count;
      }

      public int IndexOf(TVal item)
      {
        throw new System.NotSupportedException();
      }

      public void Insert(int index, TVal item)
      {
        throw new System.NotSupportedException("Read only list");
      }

      public void RemoveAt(int index)
      {
        throw new System.NotSupportedException("Read only list");
      }

      public TVal this[int index]
      {
        get { return _stack[_startIndex+index]; }
        set { throw new System.NotSupportedException("Read only list"); }
      }

      public void Add(TVal item)
      {
        throw new System.NotSupportedException("Read only list");
      }

      public void Clear()
      {
        throw new System.NotSupportedException("Read only list");
      }

      public bool Contains(TVal item)
      {
        throw new System.NotSupportedException();
      }

      public void CopyTo(TVal[] array, int arrayIndex)
      {
        // Copies exactly the viewed count, so the target array needs that much room from
        // arrayIndex onward.
        for (int i=0;i<_count;i++)
          array[arrayIndex + i] = _stack[_startIndex + i];
      }

      public int Count
      {
        get { return _count; }
      }

      public bool IsReadOnly
      {
        get { return true; }
      }

      public bool Remove(TVal item)
      {
        throw new System.NotSupportedException("Read only list");
      }

      public IEnumerator<TVal> GetEnumerator()
      {
        for (int endIndex=_startIndex+_count, i=_startIndex; i<endIndex; i++)
          yield return _stack[i];
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }
    }
    private const int _startingStackSize = 20;
    private int _stackSize = _startingStackSize;
    /// <summary>
    /// Index of the top item, where -1 means empty; Peek or Pop on an empty stack reads index -1
    /// and throws.
    /// </summary>
    private int _top = -1;

    private TValue[] _stack = new TValue[_startingStackSize];

    public TValue Peek()
    {
      return _stack[_top];
    }

    public TValue Pop()
    {
      TValue value = _stack[_top];
      _stack[_top] = default(TValue);
      _top--;
      return value;
    }

    public void Push(TValue v)
    {
      _top++;
      // For example, the 21st push makes _top 20, which equals the size, so the array doubles to
      // 40 and the old items are copied across.
      if (_top >= _stackSize)
      {
        _stackSize *= 2;
        TValue[] newStack = new TValue[_stackSize];
        _stack.CopyTo(newStack, 0);
        _stack = newStack;
      }
      _stack[_top] = v;
    }

    public void PopMultiple(int count)
    {
      while (count-- > 0)
        _stack[_top--] = default(TValue);
    }

    public IList<TValue> Peek(int minCount)
    {
      // The view starts minCount below the top: with _top 4 and minCount 2 it covers indexes 3 and
      // 4 in push order.
      return new FormulaVisitingStackView<TValue>(_stack, (_top - minCount) + 1, minCount);
    }

    public bool Empty
    {
      get { return _top < 0; }
    }
  }
}
