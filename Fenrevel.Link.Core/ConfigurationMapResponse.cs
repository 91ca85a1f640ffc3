/*
 * Result of a configuration map request. Null contents are stored as an empty string, so readers
 * need no null check.
 */
using System;

namespace Fenrevel.Link.Core
{
    public sealed class ConfigurationMapResponse
    {
        public ConfigurationMapResponse(string configuration, bool success)
        {
            Success = success;
            ConfigurationMapContents = configuration ?? String.Empty;
        }
        
        public bool Success { get; }
        public string ConfigurationMapContents { get; }
    }
}
