/*
 * Defines the parsed formula nodes for cell, range and name references, as well as a node holding
 * an error token. Local cell and range nodes render their positions as text. The explicit cell,
 * range and name subclasses qualify that text with a form and a form-or-sheet part through
 * MatrixReferenceParser.BuildRef. Every reference node reports its kind through ReferenceType, and
 * ToXml wraps the same text in an element named after that kind.
 */
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Forms.StructuralModel;
using Sollavo.Runtime.Parser;

namespace Sollavo.Runtime.Forms.Parser
{
    public class AstLocalCellReference : AstReference
    {
        /// <summary>
        /// Public mutable field. ToString and ToXml read it at call time, so the node has to be
        /// filled in before it is rendered.
        /// </summary>
        public CellPosWithAboluteInformation Cell;
        public override string ToString()
            {
                return Cell.ToString();
            }

            public override AstReferenceType ReferenceType
            {
                get { return AstReferenceType.LocalCell; }
            }
            
            public override System.Xml.Linq.XElement ToXml()
            {
                return new System.Xml.Linq.XElement("LocalCell", ToString());
            }
    }

    public class AstCellReference : AstLocalCellReference
    {
        public string Form;
        public string FormOrSheet;

        public override AstReferenceType ReferenceType
        {
            get { return AstReferenceType.ExplicitCell; }
        }

        public override string ToString()
        {
            // Prefixes the local cell text with the form and form-or-sheet parts. ToXml of this
            // class reuses that qualified text.
            return MatrixReferenceParser.BuildRef(Form, FormOrSheet, base.ToString());
        }

        public override System.Xml.Linq.XElement ToXml()
        {
            return new System.Xml.Linq.XElement("ExplicitCell", ToString());
        }
    }
    
    /// <summary>
    /// Holds an error token as given. The token is set only by the constructor and cannot be
    /// changed afterward.
    /// </summary>
    public class AstErrorConstant
    {
        private readonly string _errorToken;

        public AstErrorConstant(string errorToken)
        {
            _errorToken = errorToken;
        }
        
        public string ErrorToken => _errorToken;
    }
    
    public class AstLocalRangeReference : AstReference
    {
            public CellPosWithAboluteInformation Cell1;
            public CellPosWithAboluteInformation Cell2;

            /// <summary>
            /// Builds a new range from the two corner positions on every read, so later changes to
            /// Cell1 or Cell2 show up on the next read.
            /// </summary>
            public MatrixRange Position => new MatrixRange(Cell1.Position, Cell2.Position);

            public override AstReferenceType ReferenceType
            {
                get { return AstReferenceType.LocalRange; }
            }

            public override string ToString()
            {
                // The two cells are joined with a colon, each rendered by its own ToString.
                return Cell1 + ":" + Cell2;
            }

            public override System.Xml.Linq.XElement ToXml()
            {
                return new System.Xml.Linq.XElement("LocalRange", ToString());
            }
    }
    
    public class AstNameReference : AstSimpleNameReference
    {
        public string Form;
        public string FormOrSheet;

        public override AstReferenceType ReferenceType
        {
            get { return AstReferenceType.ExplicitName; }
        }

        public override string ToString()
        {
            // The unqualified text comes from the base name reference, and the form and sheet
            // parts are added on top of it.
            return MatrixReferenceParser.BuildRef(Form, FormOrSheet, base.ToString());
        }

        public override System.Xml.Linq.XElement ToXml()
        {
            return new System.Xml.Linq.XElement("ExplicitName", ToString());
        }
    }
    
    public class AstRangeReference : AstLocalRangeReference
    {
        public string Form;
        public string FormOrSheet;

        public override AstReferenceType ReferenceType
        {
            get { return AstReferenceType.ExplicitRange; }
        }

        public override string ToString()
        {
            // Qualifies the "Cell1:Cell2" text of the local range in the same way explicit cells
            // are qualified.
            return MatrixReferenceParser.BuildRef(Form, FormOrSheet, base.ToString());
        }

        public override System.Xml.Linq.XElement ToXml()
        {
            return new System.Xml.Linq.XElement("ExplicitRange", ToString());
        }
    }
}
