/*
 * Records each added component as a deferred call on a visitor, kept in a list in the order added.
 * FinishFormula passes the builder itself to the callback as the finished static formula. Accept
 * replays the list: first VisitFormula with the count, then each call in order. Components added
 * after finishing also appear on later replays.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Calculation.Formulas.Static.Standard
{
    /// <summary>
    /// Collects the components of a formula and, when it is finished, hands it on as a static
    /// formula that replays them to a visitor.
    /// </summary>
    public class BasicFormulaBuilder : IFormulaBuilder, IStaticFormula
    {
        private readonly Action<IStaticFormula> _onFormulaFinished;
        private readonly List<Func<IStaticFormulaVisitor, FlowControl>> _components = new List<Func<IStaticFormulaVisitor, FlowControl>>();

        public BasicFormulaBuilder(Action<IStaticFormula> onFormulaFinished)
        {
            _onFormulaFinished = onFormulaFinished;
        }

        public void Reserve(int numComponents)
        {
            // Only grows the capacity. For example, with capacity 8, Reserve(4) keeps 8, so the
            // list is never shrunk below what it holds.
            _components.Capacity = Math.Max(_components.Capacity, numComponents);
        }

        public void AddConstant(CalcValue value)
        {
            // The value is captured now and given to VisitValue on each replay.
            _components.Add(v => v.VisitValue(value));
        }

        public void AddReference(IReference reference)
        {
            _components.Add(v => v.VisitReference(reference));
        }

        public void AddFunction(FunctionId functionId, int numberOfArguments)
        {
            _components.Add(v => v.VisitFunction(functionId, numberOfArguments));
        }

        public void AddFlowControl(FlowControl flow)
        {
            _components.Add(v => v.VisitFlowControl(flow));
        }

        public void FinishFormula()
        {
            // Hands over this builder itself, not a snapshot of its components.
            _onFormulaFinished(this);
        }

        public void Accept(IStaticFormulaVisitor visitor)
        {
            visitor.VisitFormula(_components.Count);
            // The jump each visit answers is dropped, so all components are replayed in order
            // whatever a visitor asks for.
            foreach (var component in _components)
                component(visitor);
        }
    }
}
