/*
 * Turns the reference nodes of a parsed formula into runtime references for an EvaluationEngine,
 * handing each AST reference kind to its own creator. Name references become pool-entry ids built
 * by the engine. A bare name goes to the engine's default pool and a qualified one to the pool it
 * names. The exception is a name declared as an argument of an enclosing lambda still being
 * parsed, which becomes an argument id instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.ActiveModel;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Models.Active.Implementation;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Transformation
{
    public partial class EvaluationEngineParsingHost : ParsingHost
    {
        private readonly EvaluationEngine _engine;

        public EvaluationEngineParsingHost(EvaluationEngine engine, IFunctionLibrary functionLibrary, IAstParser astParser, IReferenceCreator referenceCreator) : base(functionLibrary, astParser, referenceCreator)
        {
            _engine = engine;
        }

        public override IReference CreateReference(INavigableByUniformId context, AstReference astReference, bool forcePortable)
        {
            switch (astReference.ReferenceType)
            {
                case AstReferenceType.LocalCell:
                    return CreateLocalCellReference(context, (AstLocalCellReference) astReference, forcePortable);
                case AstReferenceType.ExplicitCell:
                    return CreateExplicitCellReference(context, (AstCellReference) astReference, forcePortable);
                case AstReferenceType.LocalRange:
                    return CreateLocalRangeReference(context, (AstLocalRangeReference) astReference, forcePortable);
                case AstReferenceType.ExplicitRange:
                    return CreateExplicitRangeReference(context, (AstRangeReference) astReference, forcePortable);
                case AstReferenceType.LocalName:
                    return CreateLocalNameReference(context, (AstSimpleNameReference) astReference, forcePortable);
                case AstReferenceType.ExplicitName:
                    return CreateExplicitNameReference(context, (AstNameReference) astReference, forcePortable);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        private IReference CreateExplicitNameReference(INavigableByUniformId context, AstNameReference astReference,
            bool forcePortable)
        {
            // The qualifying part, FormOrSheet, is used as the pool name.
            return _referenceCreator.CreateSimpleReference(context.UniformId,
                _engine.CreateExplicitReferenceUniformId(context, astReference.FormOrSheet, astReference.Name));
        }
        
        private IReference CreateLocalNameReference(INavigableByUniformId context, AstSimpleNameReference astReference,
            bool forcePortable)
        {
            string nm = astReference.Name;
            // The argument stack holds one list per enclosing lambda. A name found in any of them
            // refers to that argument, not to a pool entry: "x" while parsing a lambda whose
            // argument list is ["x"] is one example. Such an id has no pool parent, which is why
            // the engine's resolver rejects it.
            if (_lambdaArgumentStack.Count > 0 &&
                _lambdaArgumentStack.Any((IList<string> args) => args.Contains(nm))
            )
            {
                return PortableReferenceCreator.Creator.CreateSimpleReference(context.UniformId,
                    UniformId.CreateArgumentUniformId(nm));
            }
            // Any other bare name becomes an entry of the engine's DefaultPool.
            return _referenceCreator.CreateSimpleReference(context.UniformId,
                _engine.CreateReferenceUniformId(context, nm));
        }
    }
}
