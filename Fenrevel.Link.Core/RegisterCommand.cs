/*
 * Runs license registration again when executed; the result of Register is discarded.
 */
using Fenrevel.RennoVex.Wpf.Licensing.ViewModels;
using Fenrevel.Wpf;

namespace Fenrevel.Link.Core
{
    public sealed class RegisterCommand : CommandBase
    {
        private readonly Registration _registration;

        public RegisterCommand(Registration registration) => _registration = registration;
        
        protected override void Execute() => _registration.Register();
    }
}
