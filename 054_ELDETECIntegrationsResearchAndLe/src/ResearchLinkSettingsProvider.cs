/*
 * Adapts a settings object for the authorizer. It returns the assigned settings and keeps an
 * in-memory store of extra data by name, and it completes each call synchronously despite the Task
 * signatures.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELDETEC.Integrations.ResearchAndLearning.Interop
{
    internal class ResearchLinkSettingsProvider : IResearchLinkSettingsProvider
    {
        private Dictionary<string, object> extraDataByName;

        public IResearchAndLearningSettings Settings { get; set; }

        public Task<IResearchAndLearningSettings> GetSettingsAsync()
            => Task.FromResult(Settings);

        public Task<T> GetExtraDataAsync<T>(string key)
        {
            if (GetExtraDataDictionary().TryGetValue(key, out var value))
            {
                // A missing key and a stored value of another type both yield default(T), for
                // example null for a string.
                if (value is T typedValue)
                {
                    return Task.FromResult<T>(typedValue);
                }
            }

            return Task.FromResult(default(T));
        }

        public Task SetExtraDataAsync<T>(string key, T data)
        {
            GetExtraDataDictionary()[key] = data;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Creates the dictionary lazily on the first read or write. Because the method is virtual,
        /// a subclass can supply another store.
        /// </summary>
        protected virtual Dictionary<string, object> GetExtraDataDictionary()
        {
            if (extraDataByName is null)
            {
                extraDataByName = new Dictionary<string, object>();
            }

            return extraDataByName;
        }
    }
}
