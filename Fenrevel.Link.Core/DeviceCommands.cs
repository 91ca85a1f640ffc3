namespace Fenrevel.Link.Core
{
   using System.Collections.Generic;

   /// <summary>
   /// Manages the available commands for context menus.
   /// </summary>
   public sealed class DeviceCommands
   {
      #region Fields

      /// <summary>
      /// One command per command type.
      /// </summary>
      private readonly Dictionary<DeviceCommandType, DeviceCommand> _commands = new Dictionary<DeviceCommandType, DeviceCommand>();

      #endregion Fields

      #region Methods

      /// <summary>
      /// Registers the command with the specified identifier.
      /// </summary>
      /// <param name="command">The command instance.</param>
      public void Register(DeviceCommand command)
      {
         // The first registration for a type wins; later ones are ignored.
         _commands.TryAdd(command.CommandType, command);
      }

      /// <summary>
      /// Gets the command with the specified identifier.
      /// </summary>
      /// <param name="type">The type.</param>
      /// <returns>The command.</returns>
      public DeviceCommand Get(DeviceCommandType type)
      {
         // Returns null when the type is not registered.
         return _commands.GetValueOrDefault(type);
      }

      #endregion Methods
   }
}
