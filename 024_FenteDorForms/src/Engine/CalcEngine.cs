using System;
using System.Diagnostics;
using FenteDor.Forms.Core.Code;
using FenteDor.Forms.Engine.Runtime;

namespace FenteDor.Forms.Engine
{
  /// <summary>
  /// This is the main calculation engine.  The main entry point is the Interpret method.
  /// 
  /// It begins execution at the first opcode and runs along the Calculation instance 
  /// until done or a Break opcode is encountered.
  /// 
  /// Opcodes are implemented individually as lean methds to limit parameter passing and 
  /// maximize speed, passing references to a minimum number of runtime classes.
  /// </summary>
  /// <remarks>
  /// This object is stateful and should only be used for a calculation currently
  /// in process.  Killing a calculation kills this object.
  /// 
  /// Not thread-safe.
  /// </remarks>
  internal sealed class CalcEngine : ICalculationEngine
  {
    /// <summary>
    /// Only the first allocation; the stack doubles whenever it fills, so this is not a limit on
    /// depth.
    /// </summary>
    private const int _defaultStackSize = 400;
    private DataValueStack _valueStack = new DataValueStack(_defaultStackSize);

    //Used for dynamic reflection methods loaded based on metadata
    private IFunctionResolver _functionResolver = DynamicMethodManager.Resolver;

    #region Constructor
    public CalcEngine()
    {
    }
    #endregion

    #region Private methods
    /// <summary>
    /// The centralized method to interpret calculations.  This method interprets
    /// a calculation starting at the first opcode and running through the end.  A Break
    /// opcode can be used to exit the process without executing more opcodes in the list.
    /// 
    /// The interpreter encapsulates the opcode switch that dispatches 'helper' methods.
    /// The helpers are:
    /// 1) InstructionRuntime:  code that encapsulates the Jump operation.
    /// 2) NumericRuntime:  code that performs numeric calculations (MDAS).
    /// 3) BoolRuntime:  code that performs boolean operations (Equals, Less, NotEquals, etc.)
    /// 4) StringRuntime:  code that performs string operations.
    /// </summary>
    /// <param name="calcContext"></param>
    private void InternalInterpret(Calculation calculation, DataResolver dataResolver, CalculationContext calcContext, CalculationConstraint constraint)
    {
      // Set only by Break. Without a Break the loop still ends, because NextOpcode returns
      // EndOfCalc once the index passes the last byte.
      bool done = false;
      UelOpcodeValue opcode;
      string kind;

      try
      {
        // The first opcode is read before the loop, so a calculation of zero bytes leaves at once
        // without running anything.
        opcode = calculation.NextOpcode();
        while (opcode != UelOpcodeValue.EndOfCalc)
        {
          // Each handler reads its own operand bytes from the calculation and advances the index.
          // The next NextOpcode call must land on an opcode, so a handler that reads the wrong
          // number of operand bytes throws off every instruction after it.
          switch (opcode)
          {
            case UelOpcodeValue.Break:
              {
                // A break here only leaves the switch, so the stop is carried in the flag and
                // acted on after the switch.
                done = true;
                break;
              }
            case UelOpcodeValue.Call:
              {
                // Call and CallRuntime receive the resolver and context because loaded functions
                // may take one, two or three of the engine, resolver and context.
                InstructionRuntime.Call(calculation, this, dataResolver, calcContext, _functionResolver);
                break;
              }
            case UelOpcodeValue.Jump:
              {
                InstructionRuntime.Jump(ref calculation);
                break;
              }
            case UelOpcodeValue.JumpTrue:
              {
                InstructionRuntime.JumpTrue(ref calculation, this);
                break;
              }
            case UelOpcodeValue.JumpFalse:
              {
                InstructionRuntime.JumpFalse(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralDataRef8:
              {
                InstructionRuntime.LiteralDataRef8(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralDataRef16:
              {
                InstructionRuntime.LiteralDataRef16(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralExpression:
              {
                InstructionRuntime.LiteralExpression(ref calculation, this);
                break;
              }
            case UelOpcodeValue.PushDataRefValue:
              {
                // This handler is not given the calculation, so it reads no operand bytes. What it
                // works on must already be on the stack or reachable through the resolver and
                // context.
                ElementRuntime.PushDataRefValue(this, dataResolver, calcContext, constraint);
                break;
              }
            case UelOpcodeValue.LiteralString:
              {
                InstructionRuntime.LiteralString(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralBool:
              {
                InstructionRuntime.LiteralBool(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralInt32:
              {
                InstructionRuntime.LiteralInt32(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralDouble:
              {
                InstructionRuntime.LiteralDouble(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralDecimal:
              {
                InstructionRuntime.LiteralDecimal(ref calculation, this);
                break;
              }
            case UelOpcodeValue.LiteralDateTime:
              {
                InstructionRuntime.LiteralDateTime(ref calculation, this);
                break;
              }
            case UelOpcodeValue.CallRuntime:
              {
                InstructionRuntime.CallRuntime(calculation, this, dataResolver, calcContext);
                break;
              }
            case UelOpcodeValue.Add:
              {
                NumericRuntime.Add(this);
                break;
              }
            case UelOpcodeValue.Subtract:
              {
                NumericRuntime.Subtract(this);
                break;
              }
            case UelOpcodeValue.Multiply:
              {
                NumericRuntime.Multiply(this);
                break;
              }
            case UelOpcodeValue.Divide:
              {
                NumericRuntime.Divide(this);
                break;
              }
            case UelOpcodeValue.Negate:
              {
                NumericRuntime.Negate(this);
                break;
              }
            case UelOpcodeValue.ConvertDecimal:
              {
                NumericRuntime.ConvertDecimal(this);
                break;
              }
            case UelOpcodeValue.ConvertDouble:
              {
                NumericRuntime.ConvertDouble(this);
                break;
              }
            case UelOpcodeValue.ConvertInt32:
              {
                NumericRuntime.ConvertInt32(this);
                break;
              }
            case UelOpcodeValue.Equal:
              {
                BoolRuntime.Equal(this);
                break;
              }
            case UelOpcodeValue.NotEqual:
              {
                BoolRuntime.NotEqual(this);
                break;
              }
            case UelOpcodeValue.Less:
              {
                BoolRuntime.Less(this);
                break;
              }
            case UelOpcodeValue.Greater:
              {
                BoolRuntime.Greater(this);
                break;
              }
            case UelOpcodeValue.LessEqual:
              {
                BoolRuntime.LessEqual(this);
                break;
              }
            case UelOpcodeValue.GreaterEqual:
              {
                BoolRuntime.GreaterEqual(this);
                break;
              }
            case UelOpcodeValue.Not:
              {
                BoolRuntime.Not(this);
                break;
              }
            case UelOpcodeValue.And:
              {
                BoolRuntime.And(this);
                break;
              }
            case UelOpcodeValue.Or:
              {
                BoolRuntime.Or(this);
                break;
              }
            case UelOpcodeValue.StringConcat:
              {
                StringRuntime.StringConcat(this);
                break;
              }
            case UelOpcodeValue.Nop:
              {
                // Nop consumes only its own opcode byte.
                break;
              }
            default:
              {
                // This EngineException is not wrapped again, because the first catch below
                // rethrows it unchanged.
                throw new EngineException ("Unknown opcode: 0x{0:x}", (byte)opcode);
              }
          }
          if (done == false )
          {
            opcode = calculation.NextOpcode();
          }
          else
          {
            // Forcing EndOfCalc ends the loop without reading any further bytes after the Break.
            opcode = UelOpcodeValue.EndOfCalc;
          }
        }
      }
      //allow all EngineExceptions to pass upwards
      catch (EngineException)
      {
        // EngineExceptions pass up as they are, so messages are not wrapped twice.
        throw;
      }
      catch (Exception xx)
      {
        // Any other exception is wrapped with the context reference in "N" format. A null context
        // gives the placeholder text instead.
        kind = "UNKNOWN Calculation Context";
        if (calcContext != null)
        {
           kind = calcContext.Reference.ToString("N");
        }
        throw new EngineException("Interpret Error {0} on {1}.", xx, xx.Message, kind);
      }
    }
    #endregion

    #region Public Methods and Properties
    #region ICalculationEngine Members
    #region Properties
    /// <summary>
    /// Number of items currently on the stack, not the capacity of the backing array.
    /// </summary>
    public int StackSize
    {
      get 
      {
        return _valueStack.Count;
      }
    }
    #endregion

    #region Push and Pop Methods
    /// <summary>
    /// Push a value onto the stack.  Values are on the top of the stack.
    /// 
    /// The stack is implemented as an array of DataValue structures.  To save space
    /// the stack structure isn't expanded to its strictly specified limits.  This results
    /// in slightly better performance in languages that check array bounds.
    /// </summary>
    /// <param name="item">the value to push onto the stack</param>
    public void PushInt32(int item)
    {
      _valueStack.PushInt32(item);
    }

    public void PushBool(bool item)
    {
      _valueStack.PushBool(item);
    }

    public void PushDouble(double item)
    {
      _valueStack.PushDouble(item);
    }

    public void PushDecimal(decimal item)
    {
      _valueStack.PushDecimal(item);
    }

    public void PushString(string item)
    {
      _valueStack.PushString(item);
    }

    public void PushDateTime(DateTime item)
    {
      _valueStack.PushDateTime(item);
    }

    public void PushValue(CalculationDataValue item)
    {
      _valueStack.PushValue(item);
    }

    public void PushObject(object item)
    {
      _valueStack.PushObject(item);
    }

    /// <summary>
    /// Pop a value off the stack, destroying it as we go (it's stored as well).  Values are on
    /// the top of the stack.
    /// 
    /// The test for empty on the stack is done in Release mode because of a quirk in the Compact
    /// Framework (CF) in that if the code is running below a valid debugger the Diagnostics.Conditional('DEBUG')
    /// call is effectively compiled out.  This means that the failed ArrayBounds exception is rethrown
    /// as an ArrayBounds exception, thus making debugging the CF more difficult.  
    /// </summary>
    /// <returns></returns>
    public int PopInt32()
    {
      // The count is checked here because the typed pops of DataValueStack do no empty check of
      // their own.
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopNum();
      }
      else
      {
        throw new ArgumentException("PopInt32:  stack is empty");
      }
    }

    public bool PopBool()
    {
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopBool();
      }
      else
      {
        throw new ArgumentException("PopBool:  stack is empty");
      }
    }

    public double PopDouble()
    {
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopFloat();
      }
      else
      {
        throw new ArgumentException("PopDouble:  stack is empty");
      }
    }

    public decimal PopDecimal()
    {
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopDecimal();
      }
      else
      {
        throw new ArgumentException("PopDecimal:  stack is empty");
      }
    }

    public string PopString()
    {
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopString();
      }
      else
      {
        throw new ArgumentException("PopString:  stack is empty");
      }
    }

    public DateTime PopDateTime()
    {
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopDateTime();
      }
      else
      {
        throw new ArgumentException("PopDateTime:  stack is empty");
      }
    }

    public CalculationDataValue PopValue()
    {
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopValue();
      }
      else
      {
        throw new ArgumentException("PopValue:  stack is empty");
      }
    }

    public object PopObject()
    {
      if (_valueStack.Count > 0)
      {
        return _valueStack.PopObject();
      }
      else
      {
        throw new ArgumentException("PopObject:  stack is empty");
      }
    }
    /// <summary>
    /// Peek the data type on the stack without popping
    /// </summary>
    /// <param name="depth">zero based distance from the top of the stack (0 = top of stack)</param>
    /// <returns></returns>
    public TypeCode PeekDataType(int depth)
    {
      // A depth beyond the current count is rejected by DataValueStack.PeekDataType with an
      // ArgumentException.
      if (_valueStack.Count > 0)
      {
        return _valueStack.PeekDataType(depth);
      }
      else
      {
        throw new ArgumentException("PeekDataType:  stack is empty");
      }
    }
    public TypeCode PeekDataType()
    {
      return PeekDataType(0);
    }

    public void ClearStack()
    {
      if (_valueStack.Count > 0)
      {
        _valueStack.PopValue();
      }
      else
      {
        throw new System.ArgumentException("ClearStack:  stack is empty");
      }
    }
    #endregion

    public void Interpret(Calculation calculation, DataResolver dataResolver, CalculationContext calcContext)
    {
      // Without an explicit constraint, UseExistingCopyNumbers is used.
      InternalInterpret(calculation, dataResolver, calcContext, CalculationConstraint.UseExistingCopyNumbers);
    }
    public void Interpret(Calculation calculation, DataResolver dataResolver, CalculationContext calcContext, CalculationConstraint constraint)
    {
      InternalInterpret(calculation, dataResolver, calcContext, constraint);
    }

    public void Clear()
    {
      // Empties the stack and keeps its current capacity.
      _valueStack.Clear();
    }

    #endregion
    #endregion
  }
}
