using System;

namespace TelmeDor
{
    /// <summary>A program file whose version the version check compares.</summary>
    public class VersionFiles
    {
        public string FileName;
        public bool Required;
        public Version Version;

        public VersionFiles(string fileName, bool required, Version version)
        {
            FileName = fileName;
            Required = required;
            Version = version;
        }
    }
}
