/*
 * Holds the settings for a drop table bound to one item. These are its source and destination,
 * shown and returned columns, mapping range, kind, and its blank, list-limit and edit-only flags.
 */
namespace Sollavo.Runtime.Presentation;

using System.Collections.Generic;
using Core.Matrix;
using Core.UniformId;

public class DropTable
{
    public IUniformId BoundItem { get; set; }

    public bool IncludeBlank { get; set; }

    public bool LimitToList { get; set; }

    public bool EditOnly { get; set; }

    public string Source { get; set; }

    public string Destination { get; set; }

    public IEnumerable<string> DisplayColumns { get; set; }

    public string ReturnColumn { get; set; }

    public MatrixRange MappingRange { get; set; }

    public DropTableType DropTableType { get; set; }
}
