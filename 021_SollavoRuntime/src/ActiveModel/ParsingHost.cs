/*
 * Base for parsing hosts that holds the function library, AST parser and reference creator for
 * subclasses, and leaves building references to them. It also keeps a stack of lambda
 * argument-name lists with the innermost lambda at index 0. Push inserts at the front and pop
 * removes from the front, so each push must be matched by a pop in nesting order.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.ActiveModel
{
    public abstract class ParsingHost : IParsingHost
    {
        protected IReferenceCreator _referenceCreator;
        protected IList<IList<string>> _lambdaArgumentStack;

        public abstract IReference CreateReference(Core.UniformId.INavigableByUniformId context, AstReference astReference, bool forcePortable);
        
        public IFunctionLibrary FunctionLibrary { get; private set; }

        public IAstParser AstParser { get; private set; }        

        protected ParsingHost(IFunctionLibrary functionLibrary, IAstParser astParser, IReferenceCreator referenceCreator)
        {
            _referenceCreator = referenceCreator;
            FunctionLibrary = functionLibrary;
            AstParser = astParser;
            _lambdaArgumentStack = new List<IList<string>>();
        }        

        /// <summary>
        /// Pushes a new lambda context onto the argument stack.
        /// </summary>
        /// <param name="arguments"></param>
        public void PushLambdaContext(IList<string> arguments)
        {
            _lambdaArgumentStack.Insert(0, arguments);
        }

        /// <summary>
        /// Pops the top of the lambda argument stack
        /// </summary>
        public void PopLambdaContext()
        {
            // With the List created in the constructor, popping an empty stack makes RemoveAt
            // throw ArgumentOutOfRangeException.
            _lambdaArgumentStack.RemoveAt(0);
        }
    }
}
