using System.Linq.Expressions;

namespace Sollavo.Core.Query
{
    /// <summary>
    /// The framework's expression visitor under the member-access name the query translators
    /// override.
    /// </summary>
    public abstract class ExpressionVisitor : System.Linq.Expressions.ExpressionVisitor
    {
        protected override Expression VisitMember(MemberExpression node)
        {
            return VisitMemberAccess(node);
        }

        protected virtual Expression VisitMemberAccess(MemberExpression m)
        {
            return base.VisitMember(m);
        }
    }
}
