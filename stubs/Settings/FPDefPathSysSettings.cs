// Stand-in for the pendant's default paths (Tps.Settings), kept in the pendant's system settings.
using System;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// The kinds of files that have a default path.
    /// </summary>
    public enum DefaultPaths
    {
        RapidPrograms,
        RapidModules,
        ConfigData
    }

    /// <summary>
    /// The pendant's default paths; an unset path is empty.
    /// </summary>
    public class FPDefPathSysSettings : IDisposable
    {
        private const string Section = "DefaultPaths";
        private readonly TpsFPSystemSettings _settings = new TpsFPSystemSettings(string.Empty);

        /// <summary>
        /// Reads the default paths.
        /// </summary>
        public FPDefPathSysSettings()
        {
            RapidProgramsPath = _read(DefaultPaths.RapidPrograms);
            RapidModulePath = _read(DefaultPaths.RapidModules);
            ConfigurationPath = _read(DefaultPaths.ConfigData);
        }

        /// <summary>
        /// The default path of RAPID programs.
        /// </summary>
        public string RapidProgramsPath { get; set; }

        /// <summary>
        /// The default path of RAPID modules.
        /// </summary>
        public string RapidModulePath { get; set; }

        /// <summary>
        /// The default path of configuration data.
        /// </summary>
        public string ConfigurationPath { get; set; }

        /// <summary>
        /// Writes the default paths to the settings.
        /// </summary>
        public void StoreDefaultPaths()
        {
            _settings.SetProperty(Section, DefaultPaths.RapidPrograms.ToString(), RapidProgramsPath);
            _settings.SetProperty(Section, DefaultPaths.RapidModules.ToString(), RapidModulePath);
            _settings.SetProperty(Section, DefaultPaths.ConfigData.ToString(), ConfigurationPath);
            _settings.StoreSettings();
        }

        /// <summary>
        /// Releases the settings.
        /// </summary>
        public void Dispose()
        {
        }

        private string _read(DefaultPaths path)
        {
            return _settings.GetProperty(Section, path.ToString()) ?? string.Empty;
        }
    }
}
