/*
 * Serves as a base command carrying an id, a resource key, a default caption and an optional inner
 * command. Each constructor chains to the previous one and sets one more value. The parameterless
 * constructor sets the strings to empty, while the id-based constructors leave unset strings null.
 * For example, SollavoCommand("x") has a null ResourceKey and DefaultCaption. Derived classes
 * supply Execute and raise OnCanExecuteChanged when availability changes.
 */
using Sollavo.Core.Values;
using System;
using System.Windows.Input;

namespace Sollavo.Core.Windows
{
    public abstract class SollavoCommand : ICommand, IIdentifiable<string>
    {

        protected SollavoCommand()
        {
            Id = string.Empty;
            ResourceKey = string.Empty;
            DefaultCaption = string.Empty;
        }

        protected SollavoCommand(string id) 
        {
            Id = id;
        }

        protected SollavoCommand(string id, string resourceKey): this(id) 
        {
            ResourceKey = resourceKey;
        }

        protected SollavoCommand(string id, string resourceKey, string defaultCaption): this(id, resourceKey) 
        {
            DefaultCaption = defaultCaption;
        }

        protected SollavoCommand(string id, string resourceKey, string defaultCaption, ICommand command): this(id, resourceKey, defaultCaption)
        {
            Command = command;
        }
        public string Id { get; set; }

        public string ResourceKey { get; set; }

        public string DefaultCaption { get; set; }

        public ICommand Command { get; set; }

        public virtual bool CanExecute(object parameter)
        {
            // By default the command can run with any non-null parameter and never with null.
            return !ReferenceEquals(parameter,null);
        }

        public abstract void Execute(object parameter);

        public event EventHandler CanExecuteChanged;

        protected virtual void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                            CanExecuteChanged(this, new EventArgs());        
        }

        /// <summary>
        /// The explicit interface member returns the same settable Id.
        /// </summary>
        string IIdentifiable<string>.Id => Id;
    }
}
