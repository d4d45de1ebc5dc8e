/*
 * A diagnostic step that turns one return's warning ids into warning results on the binder
 * context. It runs only when the mediator reports that warnings are active for the return's
 * agency. The mediator then fills the return context's Warnings collection. If that collection is
 * not empty, a message lookup is built from the package name, the agency and the extension flag,
 * and each id is resolved through it.
 */
using System;
using System.Globalization;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckWarnings : ReturnDiagnosticStep
	{
		private IDiagnosticsMessagesFactoryBulder _messagesFactoryBuilder;

		protected internal CheckWarnings(ReturnDiagnosticsContext returnContext, IDiagnosticsMessagesFactoryBulder messagesFactoryBuilder)
			: base(returnContext)
		{
			if(messagesFactoryBuilder == null)
				throw new ArgumentNullException("messagesFactoryBuilder");

			_messagesFactoryBuilder = messagesFactoryBuilder;
		}

		protected internal override void InternalPerform()
		{
			if(BinderMediator.WarningsAreActive(ReturnContext.AgencyId))
			{
				BinderMediator.CheckWarnings(ReturnContext.AgencyId, ReturnContext.Warnings);

				if(ReturnContext.Warnings.Count > 0)
				{
					IDiagnosticMessagesFactory messagesFactory = 
						_messagesFactoryBuilder.BuildWarningsFactory(ReturnContext.BinderContext.PackageName, ReturnContext.AgencyId, ReturnContext.IsExtension);

					foreach (int id in ReturnContext.Warnings)
					{  
						DiagnosticMessage message = messagesFactory[id];

						// An id with no message still becomes a Warning, whose text names the
						// missing id, so no id is dropped.
						if(message == null)
							BinderContext.AddMessage(FenteDor.Diagnostics.Core.ResultType.Warning, string.Format(CultureInfo.InvariantCulture, "Could not find message id = {0}", id) );
						else
							BinderContext.AddMessage(FenteDor.Diagnostics.Core.ResultType.Warning, ReturnContext.AgencyId, message );
					}
				}
			}
		}
	}
}
