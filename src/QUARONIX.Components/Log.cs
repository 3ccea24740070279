using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

using log4net;
using log4net.Util;
using log4net.Core;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;
using log4net.Layout.Pattern;

namespace QUARONIX.Components
{
    /// <summary>
    /// Thin wrapper over a log4net logger, so callers depend on ILog rather than on log4net types
    /// directly.
    /// </summary>
    public class Log : ILog
    {
        private log4net.ILog _log4;

        #region Static construction functions
        public static ILog GetLogger(string name)
        {
            return new Log(LogManager.GetLogger(name));
        }//End GetLogger

        public static ILog GetLogger(Type type)
        {
            return GetLogger(type.FullName);
        }//End GetLogger

        public static void ConfigureAppConfig()
        {
            // Reads the log4net section of the application's .config file and reloads it whenever
            // that file changes.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
        }//End ConfigureAppConfig

        public static void Configure(string filename)
        {
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(filename));
        }//End Configure

        /// <summary>
        /// Programmatic setup with a single appender, for use when no configuration file is
        /// present.
        /// </summary>
        public static void Configure(log4net.Appender.IAppender appender)
        {
            log4net.Config.BasicConfigurator.Configure(appender);
        }//End Configure
        #endregion

        private Log(log4net.ILog log4)
        {
            _log4 = log4;
        }//end of the constructor



        public bool IsDebugEnabled
        {
            get { return _log4.IsDebugEnabled; }
        }

        public bool IsInfoEnabled
        {
            get { return _log4.IsInfoEnabled; }
        }

        public bool IsWarnEnabled
        {
            get { return _log4.IsWarnEnabled; }
        }

        public bool IsErrorEnabled
        {
            get { return _log4.IsErrorEnabled; }
        }

        public bool IsFatalEnabled
        {
            get { return _log4.IsFatalEnabled; }
        }

        public void Debug(object message)
        {
            _log4.Debug(message);
        }//end of the Debug method
        
        public void Info(object message)
        {
            _log4.Info(message);
        }//end of the Info method

        public void Warn(object message)
        {
            _log4.Warn(message);
        }//end of the Warn method

        public void Error(object message)
        {
            _log4.Error(message);
        }//end of the Error method

        public void Fatal(object message)
        {
            _log4.Fatal(message);
        }//end of the Fatal method

        public void Debug(object message, System.Exception t)
        {
            _log4.Debug(message, t);
        }//end of the Debug method
        
        public void Info(object message, System.Exception t)
        {
            _log4.Info(message, t);
        }//end of the Info method

        public void Warn(object message, System.Exception t)
        {
            _log4.Warn(message, t);
        }//end of the Warn method

        public void Error(object message, System.Exception t)
        {
            _log4.Error(message, t);
        }//end of the Error method

        public void Fatal(object message, System.Exception t)
        {
            _log4.Fatal(message, t);
        }//end of the Fatal method

        public void Debugf(string format, params object[] args)
        {
            _log4.DebugFormat(format, args);
        }//end of the Debug method

        public void Infof(string format, params object[] args)
        {
            _log4.InfoFormat(format, args);
        }//end of the Info method

        public void Warnf(string format, params object[] args)
        {
            _log4.WarnFormat(format, args);
        }//end of the Warn method

        public void Errorf(string format, params object[] args)
        {
            _log4.ErrorFormat(format, args);
        }//end of the Error method

        /// <summary>
        /// The message is formatted before the level check, so it costs string.Format even when
        /// Error is disabled. A format mismatch throws here rather than inside log4net.
        /// </summary>
        public void Errorf(System.Exception t, string format, params object[] args)
        {
            _log4.Error(string.Format(format, args), t);
        }//end of the Error method
        
        public void Fatalf(string format, params object[] args)
        {
            _log4.FatalFormat(format, args);
        }//end of the Fatal method
    }

    /// <summary>
    /// Builds log file paths as %AppData%\Company\Product\Logs, using the entry assembly's
    /// attributes.
    /// </summary>
    public static class LogFileHelper
    {
        /// <summary>
        /// This is a property, so it is evaluated on each use and only after the static fields
        /// below have been set.
        /// </summary>
        private static string LogPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Company, Product, "Logs");
            }
        }

        /// <summary>
        /// These initializers assume the entry assembly carries both Product and Company
        /// attributes. Otherwise GetAssemblyAttribute returns null and the type initializer throws.
        /// </summary>
        internal static string Product = GetAssemblyAttribute<AssemblyProductAttribute>().Product;
        internal static string Company = GetAssemblyAttribute<AssemblyCompanyAttribute>().Company;

        public static string AppLogFile
        {
            // For a Product of "App", this gives ...\Logs\App.log.
            get { return Path.Combine(LogPath, string.Format("{0}.log", Product)); }
        }

        public static string HandelLogFile
        {
            get { return Path.Combine(LogPath, string.Format("{0}_handel.log", Product)); }
        }
        private static T GetAssemblyAttribute<T>() where T : System.Attribute
        {
            // Only attributes declared directly on the entry assembly are read, and the first one
            // wins. The entry assembly can be null when the code is hosted from unmanaged code.
            object[] attribList = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(T), false);
            if (attribList.Length == 0)
            {
                return null;
            }
            return (T)attribList[0];
        }
    }

    /// <summary>
    /// Provides access to the log file name that is the function local setup
    /// </summary>
    public class Log4NetFileHelper : PatternConverter
    {
        /// <summary>
        /// Lets a log4net pattern write the per-user log path, so configuration files need no
        /// hard-coded folder.
        /// </summary>
        override protected void Convert(TextWriter writer, object state)
        {
            writer.Write(LogFileHelper.AppLogFile);
        }
    }
    /// <summary>
    /// Provides a means of trimming the header off the logger namespace for formatting
    /// </summary>
    public class LoggerNameHelper : PatternConverter
    {
        /// <summary>
        /// Strips the root and the next namespace segment: "QUARONIX.Components.Log" becomes "Log".
        /// Names that don't match are written unchanged.
        /// </summary>
        private Regex _regex = new Regex(@"^QUARONIX\.\w+\.");

        override protected void Convert(TextWriter writer, object state)
        {
            // When state is not a logging event, nothing is written.
            LoggingEvent ev = state as LoggingEvent;
            if (ev != null)
            { 
                writer.Write(_regex.Replace(ev.LoggerName, ""));
            } 
        }
    }
}
