using System.Collections.Generic;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A sheet view whose sections expand into one block of rows or columns per record.
    /// </summary>
    public interface IHasExpandedSections
    {
        IEnumerable<IExpandedSection> ExpandedSections { get; }

        IExpandedSection GetExpandedSection(ViewPosId viewPos);

        IExpandedSection GetExpandedSection(string sectionName);
    }
}
