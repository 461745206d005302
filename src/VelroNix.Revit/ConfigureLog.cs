/*
 * Builds an NLog configuration in code and applies it to loggers that already exist. Info and
 * above goes to the console, and Debug and above goes to daily files under the add-ins folder.
 */
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

namespace VelroNix.Revit
{
    public class ConfigureLog
    {
        private readonly string _allUsersAddinsLocation;

        public ConfigureLog( string allUsersAddinsLocation )
        {
            _allUsersAddinsLocation = allUsersAddinsLocation;
        }

        private FileTarget FileLog
        {
            get
            {
                // Each get returns a new target. Files are named by date under VelroNix\Logs and
                // are archived once they grow past 10 × 1,024,000 = 10,240,000 bytes.
                return new FileTarget( "file" )
                {
                    FileName = _allUsersAddinsLocation + "\\VelroNix\\Logs\\${shortdate}.log",
                    Layout = "${uppercase:${level}} ${longdate}  : ${message}",
                    ArchiveAboveSize = 10 * 1024000,

                };
            }
        }

        private static ConsoleTarget ConsoleLog
        {
            get { return new ConsoleTarget( "console" ); }
        }

        public void Configure()
        {
            var config = new LoggingConfiguration();

            config.AddRule( LogLevel.Info, LogLevel.Fatal, ConsoleLog );
            config.AddRule( LogLevel.Debug, LogLevel.Fatal, FileLog );
            config.AddRule( LogLevel.Error, LogLevel.Fatal, FileLog );

            LogManager.Configuration = config;
            LogManager.ReconfigExistingLoggers();
        }
    }
}
