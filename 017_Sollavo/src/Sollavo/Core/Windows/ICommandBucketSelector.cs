/*
 * Describes a WPF selector whose selection is a bucket string, with a delimiter string, an owner
 * window, a change event and property notifications for binding.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Sollavo.Core.Windows
{
    public interface ICommandBucketSelector : INotifyPropertyChanged
    {
        Selector Selector { get; }

        string SelectedBucket { get; }

        string BucketDelimiter { get; }

        event EventHandler SelectionChanged;

        Window Owner { get; }
    }
}
