using System;

namespace FenteDor.Forms.Engine
{
  /// <summary>
  /// DataValueStack provides an optimized lean-and-mean stack.  Sophisticated techniques
  /// are avoided to maximize performance.
  /// </summary>
  internal class DataValueStack
  {
    private CalculationDataValue[] _stack;
    private int _top = 0;

    public DataValueStack(int stackSize)
    {
      // Every slot holds a fresh value before any typed push writes its fields into that slot.
      _stack = new CalculationDataValue[stackSize];

      //we have to do this otherwise each pop is followed with a new DataValue to keep the
      //current topmost open
      for (int ii = 0; ii < stackSize; ii++)
      {
        _stack[ii] = new CalculationDataValue();
      }
    }
    
    /// <summary>
    /// fires when debugging and throws an invalid operation if the type of the entry
    /// at the top of the stack is not the expected one
    /// </summary>
    /// <param name="expectedType"></param>
    /// <param name="caller"></param>
    [System.Diagnostics.Conditional("DEBUG")]
    private void ValidateTopItem(TypeCode expectedType, string caller)
    {
      if (_top == 0)
      {
        throw new ArgumentException(string.Format(
          System.Globalization.CultureInfo.InvariantCulture, 
          "{0}: the Result Stack is empty.", caller)); 
      }

      if (_stack[_top - 1].ValueType != expectedType)
      {
        throw new ArgumentException(string.Format(
          System.Globalization.CultureInfo.InvariantCulture,
          "{0}: Type mismatch.  Expected: {1}  Actual: {2}.", caller, expectedType, _stack[_top -1].ValueType));
      }
    }

    /// <summary>
    /// This resizes the array that backs the stack.  Don't mess with it.
    /// </summary>
    private void ExpandIfNeeded()
    {
      // Grows only when full, by doubling: 400, then 800, then 1600.
      if (_stack.Length <= _top)
      {
        int newLength = _stack.Length * 2;
        //expand the stack and push the item on top
        CalculationDataValue[] bigger = new CalculationDataValue[newLength];

        for (int ii = 0; ii < newLength; ii++)
        {
          bigger[ii] = new CalculationDataValue();
        }

        // Existing items overwrite the fresh values at the same positions; the slots above them
        // stay fresh.
        System.Array.Copy(_stack, 0, bigger, 0, _stack.Length);
        //deref to let GC work on it
        _stack = bigger;
      }
    }

    public void PushValue(CalculationDataValue value)
    {
      ExpandIfNeeded();
      // Stores the passed value itself in the slot.
      _stack[_top] = value;
      _top++;
    }

    /// <summary>
    /// This resizes the array that backs the stack if needed, then pushes the item.
    /// </summary>
    /// <param name="value"></param>
    public void PushInt32(int value)
    {
      ExpandIfNeeded();
      _stack[_top].IntegerValue = value;
      _top++;
    }

    public void PushDouble(double value)
    {
      ExpandIfNeeded();
      _stack[_top].DoubleValue = value;
      _top++;
    }

    public void PushBool(bool value)
    {
      ExpandIfNeeded();
      _stack[_top].BoolValue = value;
      _top++;
    }

    public void PushDecimal(decimal value)
    {
      ExpandIfNeeded();
      _stack[_top].DecimalValue = value;
      _top++;
    }

    public void PushString(string value)
    {
      ExpandIfNeeded();
      _stack[_top].StringValue = value;
      _top++;
    }

    public void PushDateTime(DateTime value)
    {
      ExpandIfNeeded();
      _stack[_top].DateTimeValue = value;
      _top++;
    }

    public void PushObject(object value)
    {
      ExpandIfNeeded();
      _stack[_top].ObjectValue = value;
      _top++;
    }

    public CalculationDataValue PopValue()
    {
      if (_top == 0)
      {
        throw new System.ArgumentException("Attempt to call PopValue when stack is empty.");
      }
      // A slot of type Empty was never given a value, so it is rejected rather than returned.
      if (_stack[_top-1].ValueType == TypeCode.Empty)
      {
        throw new System.ArgumentException("Attempt to call PopValue when top stack item is not defined.");
      }

      _top--;
      CalculationDataValue value = _stack[_top];
      //marks the new item at the top of the stack
      _stack[_top] = new CalculationDataValue();
      return value;
    }

    public int PopNum()
    {
      // Typed pops check neither emptiness nor type; CalcEngine checks Count before calling them.
      _top--;
      return _stack[_top].IntegerValue;
    }

    public double PopFloat()
    {
      _top--;
      return _stack[_top].DoubleValue;
    }

    public bool PopBool()
    {
      _top--;
      return _stack[_top].BoolValue;
    }

    public decimal PopDecimal()
    {
      _top--;
      return _stack[_top].DecimalValue;
    }

    public string PopString()
    {
      _top--;
      return _stack[_top].StringValue;
    }

    public DateTime PopDateTime()
    {
      _top--;
      return _stack[_top].DateTimeValue;
    }

    public object PopObject()
    {
      _top--;
      return _stack[_top].ObjectValue;
    }


    public CalculationDataValue Peek()
    {
      if (_top == 0)
      {
        throw new System.ArgumentException("Attempt to call Peek when stack is empty");
      }

      return _stack[_top-1];
    }


    public TypeCode PeekDataType(int depth)
    {
      // Depth 0 is the top. For example, with _top 5 and depth 2 the index is 2.
      int index = _top - depth - 1;
      if (index >= _top || index < 0)
      {
        throw new ArgumentException(string.Format(
          System.Globalization.CultureInfo.InvariantCulture,
          "Invalid Depth value [{0}] passed to DataValueStack.PeekDataType.  Stack depth is [{1}]", depth, Count));
      }
      return _stack[index].ValueType;
    }


    public void Clear()
    {
      // The slots are then refilled, so the typed pushes have values to write into.
      System.Array.Clear(_stack, 0, _stack.Length);

      for (int ii = 0; ii < _stack.Length; ii++)
      {
        _stack[ii] = new CalculationDataValue();
      }
      _top = 0;
    }


    public int Count
    {
      get { return _top; }
    }

  }
}
