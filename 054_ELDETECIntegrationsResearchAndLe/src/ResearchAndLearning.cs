/*
 * Exposes synchronous COM methods over an asynchronous link builder and authorizer. Initialize
 * must run first: it builds a plain link builder from configuration and an authorizer from the
 * caller's settings, then wraps the builder in an authorizing decorator. Each Build method blocks
 * on the matching async call and returns the result as an absolute URI string. Failures are
 * unwrapped from AggregateException, so the caller sees the inner exception.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using ELDETEC.Integrations.ResearchAndLearning.OneId;

namespace ELDETEC.Integrations.ResearchAndLearning.Interop
{
    [
        ComVisible(true),
        Guid("24740D3D-438D-463C-AD47-74E9B72D63E4"),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class ResearchAndLearning : IResearchAndLearningBuilder
    {
        /// <summary>
        /// Holds the authorizing decorator once Initialize has run. Until then both fields are
        /// null, and every public call fails with a NullReferenceException.
        /// </summary>
        private IResearchLinkBuilder _authLinkBuilder;
        private IResearchLinkAuthorizer _authorizer;

        public void Initialize(IResearchAndLearningSettings settings)
        {
            // Adds TLS 1.2 to the process-wide set of allowed protocols with a bitwise OR, so any
            // protocols already enabled stay in place.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            var builderOptions = ResearchLinkBuilderOptions.FromSettings();

            _authLinkBuilder = new ResearchLinkBuilder(
                builderOptions,
                SmartChartsResolver.FromSettings()
            );

            // Wraps the COM settings object in a provider, so the authorizer can read it, and
            // store extra data, through the async settings-provider interface.
            _authorizer = OneIdResearchLinkAuthorizer.FromSettings(new ResearchLinkSettingsProvider { Settings = settings });

            // Replaces the plain builder with a decorator around it, so link building goes through
            // the same authorizer that PreAuthorizeAccessToPubId uses.
            _authLinkBuilder = new AuthorizingResearchLinkBuilder(
                _authLinkBuilder,
                _authorizer
            );
        }

        public bool PreAuthorizeAccessToPubId(params int[] pubIds)
        {
            try
            {
                // Task.Run starts the async call on a thread-pool thread, so its continuations do
                // not need the caller's thread while Result blocks that thread.
                return System.Threading.Tasks.Task.Run(async () => await _authorizer.PreAuthorizeAccessToPubIdAsync(pubIds)).Result;
            }
            catch (AggregateException ex)
            {
                // Result wraps any failure in an AggregateException. Rethrowing the inner
                // exception gives the COM caller the underlying error type.
                throw ex.InnerException;
            }
        }

        public string BuildCalculatorLink(string calculator)
        {
            try
            {
                var linkUri = System.Threading.Tasks.Task.Run(async () => await _authLinkBuilder.BuildCalculatorLinkAsync(calculator)).Result;
                return linkUri.AbsoluteUri;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }
        }

        public string BuildClientLetterLink(string productCode)
        {
            try
            {
                var linkUri = System.Threading.Tasks.Task.Run(async () => await _authLinkBuilder.BuildClientLetterLinkAsync(productCode)).Result;
                return linkUri.AbsoluteUri;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }
        }

        public string BuildDocumentLink(string publication, string paragraph)
        {
            try
            {
                var linkUri = System.Threading.Tasks.Task.Run(async () => await _authLinkBuilder.BuildDocumentLinkAsync(publication, paragraph)).Result;
                return linkUri.AbsoluteUri;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }
        }

        public string BuildResearchHomeLink()
        {
            try
            {
                var linkUri = System.Threading.Tasks.Task.Run(async () => await _authLinkBuilder.BuildResearchHomeLinkAsync()).Result;
                return linkUri.AbsoluteUri;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }
        }

        public string BuildSmartChartsLink(string product)
        {
            try
            {
                var linkUri = System.Threading.Tasks.Task.Run(async () => await _authLinkBuilder.BuildSmartChartsLinkAsync(product)).Result;
                return linkUri.AbsoluteUri;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }
        }

        public string BuildTaxPrepPartnerLink(int taxYear, string productId, string form, string line)
        {
            try
            {
                var result = System.Threading.Tasks.Task.Run(async () => await _authLinkBuilder.BuildTaxPrepPartnerLinkAsync(taxYear, productId, form, line)).Result;
                // The partner-link call returns an object rather than a Uri, so the link is taken
                // from its Url property.
                return result.Url.AbsoluteUri;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }
        }

        public string BuildToolLink(string tool)
        {
            try
            {
                var linkUri = System.Threading.Tasks.Task.Run(async () => await _authLinkBuilder.BuildToolLinkAsync(tool)).Result;
                return linkUri.AbsoluteUri;
            }
            catch (AggregateException ex)
            {
                throw ex.InnerException;
            }
        }
    }
}
