using System;
using System.Reflection;

namespace FenteDor.Forms.Engine
{
	/// <summary>
	/// This class represents the MethodInfo and wraps it into
	/// a callable method for the CalculationEngine.
	/// </summary>
	[Serializable]
	public class Function : MarshalByRefObject
	{
		#region Private Data Members
    private delegate void FuncOneParam(ICalculationEngine eng);
    private delegate void FuncTwoParam(ICalculationEngine eng, DataResolver dataResolver);
    private delegate void FuncThreeParam(ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext);

    private Delegate _functionToCall;
    private string _name;
    private int _scopeId;
    private int _index;
    private int _parameterCount;
		#endregion

		#region Constructor
    /// <summary>
    /// The method must take one, two or three parameters matching the private delegate types; any
    /// other count throws EngineException.
    /// </summary>
    public Function(string name, int scopeId, int index, MethodInfo methodInfo)
    {
      if (methodInfo == null)
      {
        throw new ArgumentNullException("methodInfo");
      }
      _name = name;
      _scopeId = scopeId;
      _index = index;
      // NOTE: we could pre-resolve the value stack sizes by visiting each type and asking what the 
      // .. TypeCode is by looking for attributes on the properties or parameters.
      // .. but we suspect this would incur more overhead than just growing the stack
      _parameterCount  = methodInfo.GetParameters().Length;
      Type funcType = null  ;
      switch (_parameterCount)
      {
        case 1: 
          {
            funcType = typeof(FuncOneParam);
            break;
          }
        case 2:
          {
            funcType = typeof(FuncTwoParam);
            break;
          }
        case 3:
          {
            funcType = typeof(FuncThreeParam);
            break;
          }
        default:
          {
            throw new EngineException("{0} parameter Engine functions are not supported", _parameterCount);
          }
      }
      // Binds a static method to the delegate type chosen by parameter count. CreateDelegate
      // throws ArgumentException when the signature does not match.
      _functionToCall = Delegate.CreateDelegate(funcType, methodInfo);
    }

    public override string ToString()
    {
      return _name;
    }
		#endregion

    #region Public Properties
    public string Name
    {
      get { return _name; }
    }
    /// <summary>
    /// ScopeId is the cookie normally, but a registered external user 
    /// function (say a BuiltInTaxLibrary function) can have a different cookie from its parent 
    /// BuiltInTaxLibrary
    /// </summary>
    public int ScopeId
    {
      get { return _scopeId; }
    }

    /// <summary>
    /// Index is the code itself within the scope
    /// </summary>
    public int Index
    {
      get { return _index; }
    }
    public int ParameterCount
    {
      get { return _parameterCount; }
    }
    #endregion

    #region Private Methods
    private void Invoke(ICalculationEngine eng)
    {
      FuncOneParam invokedFunction = (FuncOneParam)_functionToCall;
      invokedFunction.Invoke(eng);
    }

    private void Invoke(ICalculationEngine eng, DataResolver dataResolver)
    {
      FuncTwoParam invokedFunction = (FuncTwoParam)_functionToCall;
      invokedFunction.Invoke(eng, dataResolver);
    }

    private void Invoke(ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext)
    {
      FuncThreeParam invokedFunction = (FuncThreeParam)_functionToCall;
      invokedFunction.Invoke(eng, dataResolver, calcContext);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Call
    /// 
    /// Calls the method associated with this function.
    /// </summary>
    /// <param name="eng"></param>
    public void Call(ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext)
    {
      try
      {
        // The dispatch mirrors the constructor, so only counts 1 to 3 can reach here.
        switch (ParameterCount)
        {
          case 1:
            {
              Invoke(eng);
              break;
            }
          case 2:
            {
              Invoke(eng, dataResolver);
              break;
            }
          case 3:
            {
              Invoke(eng, dataResolver, calcContext);
              break;
            }
          default:
            {
              throw new EngineException("{0}: Cannot handle {1} parameters.", this.Name, ParameterCount); 
            }
        }
      }
      catch (Exception inner)
      {
        // Every exception, EngineException included, is wrapped with the calculation kind and the
        // reference in "N" format.
        throw new EngineException("Exception during calculation of {0}:{1}.", 
          inner, 
          calcContext.CalculationKind, 
          calcContext.Reference.ToString("N"));
      }
    }
		#endregion
	}
}
