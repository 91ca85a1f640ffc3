using System.Collections.Generic;
using System.Linq;

namespace Fenrevel.Wpf.ViewModels
{
    public static class PropertyViewModelExtensions
    {
        /// <summary>
        /// Validates every field, so each shows its own error, and commits them all only when all
        /// are valid. Returns the first invalid field, or null when all were committed.
        /// </summary>
        public static IPropertyViewModel CommitIfAllValid(this IEnumerable<IPropertyViewModel> properties)
        {
            var all = properties.ToList();
            var invalid = all.Where(p => !p.Validate()).ToList();
            if (invalid.Count == 0)
            {
                all.ForEach(p => p.Commit());
            }

            return invalid.FirstOrDefault();
        }
    }
}
