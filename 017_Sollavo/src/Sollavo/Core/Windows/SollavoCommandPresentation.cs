/*
 * A plain holder of presentation values implementing ICommandPresentation. Its constructor sets
 * Priority to -1, which AddCommandView treats as unset and replaces with the view's insertion
 * index.
 */
namespace Sollavo.Core.Windows
{
    using System.Windows.Controls;

    public class SollavoCommandPresentation : ICommandPresentation
    {
        public SollavoCommandPresentation(string name)
        {
            this.Name = name;
            // Below help's sorting    
            Priority = -1;
        }
        public string Name { get; set; }
        public Image Icon { get; set; }
        public string Caption { get; set; }
        public string ToolTip { get; set; }
        public bool Checkable { get; set; }
        public bool Checked { get; set; }
        public bool Visible { get; set; }
        public bool IsSeparator { get; set; }
        public double Priority { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowIcon { get; set; }
    }
}
