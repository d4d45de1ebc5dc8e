/*
 * Describes one reject code with its package, return type, jurisdiction and code, a denial flag, a
 * title, three description texts (Description, AtxDescription and TelrolixDescription), a version
 * number and a field name.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel
{
    public class RejectInfo
    {
        public virtual int Id { get; set; }

        public virtual string Package { get; set; }

        public virtual string ReturnType { get; set; }

        public virtual string Jurisdiction { get; set; }

        public virtual string Code { get; set; }

        public virtual bool Denial { get; set; }

        public virtual string Title { get; set; }

        public virtual string Description { get; set; }

        public virtual string AtxDescription { get; set; }

        public virtual string TelrolixDescription { get; set; }

        public virtual int Version { get; set; }

        public virtual string FieldName { get; set; }
    }
}
