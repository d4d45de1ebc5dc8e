/*
 * Event arguments that carry the ViewDataProvider whose data was updated. The parameterless
 * constructor leaves DataProvider null, and the provider cannot be changed after construction.
 */
#region using...

using System;

#endregion

namespace FenteDor.Forms.Views
{
    [Serializable]
    public class ViewDataUpdatedEventArgs : EventArgs
    {
        #region Private

        ViewDataProvider _dataProvider;

        #endregion

        #region Constructors

        public ViewDataUpdatedEventArgs() { }
        public ViewDataUpdatedEventArgs(ViewDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        #endregion

        #region Public

        public ViewDataProvider DataProvider
        { get { return _dataProvider; } }

        #endregion
    }

}
