/*
 * Declares one operation that fills a given command view.
 */
using System.Windows;
using System.Windows.Controls;


namespace Sollavo.Core.Windows
{
    public interface ICommandResourceResolver
    {
        void Fill(SollavoCommandView commandView);
    }
}
