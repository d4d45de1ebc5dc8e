/*
 * Template is a Binder whose three constructors pass their arguments unchanged to the matching
 * base constructors.
 */
namespace FenteDor.Forms.Engine {   
   public class Template : Binder {

      public Template(string packageName) : base(packageName) { }
      public Template(string packageName, bool processTemplates) : base(packageName, processTemplates) { }
      public Template(FenteDor.Forms.StaticData.PackageStaticData staticData) : base(staticData) { } 

      /// <summary>
      /// The body is empty, so this override itself does nothing when a binder template is
      /// resolved.
      /// </summary>
      protected override void OnResoveBinderTemplate(ResolveBinderTemplateEventArgs args) {}              
   }
}
