/*
 * Offers the same Cut, Copy and Paste entries for every cell, each bound to the standard WPF
 * application command.
 */
using Sollavo.Runtime.Calculation.Values;
using System.Collections.Generic;
using System.Windows.Input;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class DefaultContextMenuServices : IContextMenuServices
    {
        /// <summary>
        /// The entries are static, so every menu and caller shares these instances, and a change to
        /// one shows up everywhere.
        /// </summary>
        public static readonly ContextMenuItem Cut = new ContextMenuItem { Text = "Cut", Command = ApplicationCommands.Cut };
        public static readonly ContextMenuItem Copy = new ContextMenuItem { Text = "Copy", Command = ApplicationCommands.Copy };
        public static readonly ContextMenuItem Paste = new ContextMenuItem { Text = "Paste", Command = ApplicationCommands.Paste };

        public IEnumerable<ContextMenuItem> GetMenuContent(ICellBase cell)
        {
            // The entries are yielded lazily, in this order, each time the sequence is enumerated.
            yield return Cut;
            yield return Copy;
            yield return Paste;
        }
    }
}
