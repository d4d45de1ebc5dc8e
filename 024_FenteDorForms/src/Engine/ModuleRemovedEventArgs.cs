namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Used to be the event argument in module removed event.
    /// </summary>
    public class ModuleRemovedEventArgs : BinderEventArgs
    {
        /// <summary>
        /// This holds the id of the module that was removed. Since the module is gone, the id is
        /// kept instead of the module.
        /// </summary>
        private int _moduleId;

        /// <summary>
        /// Gets module id of the removed module.
        /// </summary>
        public int ModuleId
        {
            get
            {
                return _moduleId;
            }
        }

        public ModuleRemovedEventArgs(Binder binder, int moduleId)
            : base(binder)
        {
            _moduleId = moduleId;
        }
    }
}
