namespace Fenrevel.Link.Core
{
   using System.Collections.Generic;
   using System.Windows.Input;

   /// <summary>
   /// Manages the main commands.
   /// </summary>
   public sealed class AppCommands
   {
      #region Fields

      private readonly Dictionary<AppCommandId, ICommand> _commands = new Dictionary<AppCommandId, ICommand>();

      #endregion Fields

      /// <summary>
      /// Registers the command with the specified identifier.
      /// </summary>
      /// <param name="id">The command's identifier.</param>
      /// <param name="command">The command.</param>
      public void Register(AppCommandId id, ICommand command)
      {
         // The first registration for an ID wins; later ones are ignored.
         _commands.TryAdd(id, command);
      }

      /// <summary>
      /// Gets the command with the specified identifier.
      /// </summary>
      /// <param name="id">The command identifier.</param>
      /// <returns>The command.</returns>
      public ICommand Get(AppCommandId id)
      {
         // Returns null when the ID is not registered.
         return _commands.GetValueOrDefault(id);
      }
   }
}
