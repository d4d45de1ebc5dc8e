/*
 * Diagnostic step that runs only when exclusions are active for the return's agency.
 * BinderMediator then puts message ids into ReturnContext.Errors. When any are found, the step
 * marks the binder as failed and reports each id as an error message, using a factory built per
 * package, agency and extension flag.
 */
using System.Globalization;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckExclusions: ReturnDiagnosticStep
	{
		private IDiagnosticsMessagesFactoryBulder _messagesFactoryBuilder;

		protected internal CheckExclusions( ReturnDiagnosticsContext returnContext, 
			                                IDiagnosticsMessagesFactoryBulder messagesFactoryBuilder )
			: base( returnContext )
		{
			// A null builder is refused at construction, so InternalPerform can use it without a
			// check.
			if ( messagesFactoryBuilder == null )
				throw new System.ArgumentNullException( "messagesFactoryBuilder" );

			_messagesFactoryBuilder = messagesFactoryBuilder;

		}

         protected internal override void InternalPerform()
        {
			if ( BinderMediator.ExclusionsAreActive( ReturnContext.AgencyId ) )
			{
				//peforming checking and filling exculde id for _returnContext
				BinderMediator.CheckExclusions( ReturnContext.AgencyId, ReturnContext.Errors );
				
				if ( ReturnContext.Errors.Count > 0 )
				{
					BinderContext.Status = BinderStatus.Error; 
					// The factory is built only when there are errors to report.
					IDiagnosticMessagesFactory messageFactory =  _messagesFactoryBuilder.BuildExclusionsFactory( 
						                                            ReturnContext.BinderContext.PackageName, 
						                                            ReturnContext.AgencyId, 
						                                            ReturnContext.IsExtension );
					
					DiagnosticMessage msg;
					foreach ( int id in ReturnContext.Errors )
					{
						msg = messageFactory[id];

						// An id missing from the factory still produces an error, with text naming
						// the id, so no collected id goes unreported.
						if ( msg == null )
							BinderContext.AddMessage( ResultType.Error, string.Format( 
								                                        CultureInfo.InvariantCulture, 
								                                        "Could not find message id = {0}", id ) );
						else
							BinderContext.AddMessage( ResultType.Error, ReturnContext.AgencyId, msg );
					}
				}
			}
		}
	}
} //! FenteDor.Diagnostics.Tax
