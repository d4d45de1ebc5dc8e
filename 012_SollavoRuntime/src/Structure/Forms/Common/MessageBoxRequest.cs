/*
 * Event data describing a WPF message box's texts, buttons and icon, with a Result field for the
 * answer.
 */
using System;
using System.Windows;


namespace Sollavo.Runtime.Structure.Forms.Common
{


   public class MessageBoxRequest : EventArgs
   {


      public String Title;
      public String Caption;
      public MessageBoxButton Button;
      public MessageBoxImage Image;
      public MessageBoxResult Result;


   }


}
