namespace Fenrevel.Link.Core
{
   using System;

   /// <summary>
   /// Manages the application's initialization logic.
   /// </summary>
   public static class Startup
   {
      /// <summary>
      /// Runs the initialization logic.
      /// </summary>
      /// <param name="dialog">The dialog service.</param>
      /// <param name="shutdown">The shutdown option.</param>
      /// <returns><c>true</c> if the user configured the app correctly or it is already configured, <c>false</c> otherwise.</returns>
      public static bool Run(IDialogService dialog, Action shutdown)
      {
         // Asks the user to configure the link; on cancel, the user is told and shutdown is
         // invoked when it is given.
         if (!dialog.ConfigureLink())
         {
            dialog.PromptCancellation();
            shutdown?.Invoke();
            return false;
         }

         return true;
      }
   }
}
