using System;
using FenteDor.Forms.CarryForward;
using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Views;

namespace FenteDor.Forms
{
	/// <summary>
	/// Initializes the engine.
	/// </summary>
	/// <remarks>
	/// In theory, this could be used by an application to override the defaults if custom behavior is needed.
	/// 
	/// Exercise for the user.
	/// </remarks>
	[Serializable]
	class DefaultInitialization : AssemblyInitializer
	{
		public override void Initialize()
		{
			//# Steps needed for au and BinderMapping tokens.
			if (!UriParser.IsKnownScheme("telrolix.forms"))
			{
				UriParser.Register(new ElementReferenceUriParser(), "telrolix.forms", -1);
			}
			
			// The order is kept: static data, then features, then the view and carry-forward
			// pipelines.
			StaticDataManager.Init();

			// Features should alwasy be registered.
			Features.RegisterFeatures(Features.DefaultScope, typeof(Features));
			
			ViewResolutionPipeline.Register();
			CarryForwardPipeline.Register();
		}
	}
}
