/*
 * Chooses between the Overlay and Replace modes of token replacement.
 */
namespace FenteDor.Core {
  
  public enum TokenReplacementOptions {
    
   
    Overlay,
    
    Replace 
  
  }

}
