// Stands in for Ninject.Extensions.Logging and Ninject.Extensions.Logging.Log4net (loggers per requesting type, written through log4net).
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Core;
using Ninject.Modules;

namespace Ninject.Extensions.Logging
{
    /// <summary>A message is formatted (current culture) only when arguments are given.</summary>
    public interface ILogger
    {
        void Debug(string format, params object[] args);
        void Info(string format, params object[] args);
        void InfoException(string message, Exception exception);
        void Warn(string format, params object[] args);
        void WarnException(string message, Exception exception);
        void Error(string format, params object[] args);
        void Error(Exception exception, string format, params object[] args);
        void ErrorException(string message, Exception exception);
        void Fatal(string format, params object[] args);
        void FatalException(string message, Exception exception);
    }

    public interface ILoggerFactory
    {
        ILogger GetLogger(Type type);
        /// <summary>A logger for the class whose method calls this.</summary>
        ILogger GetCurrentClassLogger();
    }
}

namespace Ninject.Extensions.Logging.Log4net
{
    public class Log4NetLogger : ILogger
    {
        readonly log4net.Core.ILogger _log;

        public Log4NetLogger(Type type)
        {
            _log = LogManager.GetLogger(type).Logger;
        }

        public void Debug(string format, params object[] args) => Write(Level.Debug, null, format, args);
        public void Info(string format, params object[] args) => Write(Level.Info, null, format, args);
        public void InfoException(string message, Exception exception) => Write(Level.Info, exception, message, null);
        public void Warn(string format, params object[] args) => Write(Level.Warn, null, format, args);
        public void WarnException(string message, Exception exception) => Write(Level.Warn, exception, message, null);
        public void Error(string format, params object[] args) => Write(Level.Error, null, format, args);
        public void Error(Exception exception, string format, params object[] args) => Write(Level.Error, exception, format, args);
        public void ErrorException(string message, Exception exception) => Write(Level.Error, exception, message, null);
        public void Fatal(string format, params object[] args) => Write(Level.Fatal, null, format, args);
        public void FatalException(string message, Exception exception) => Write(Level.Fatal, exception, message, null);

        void Write(Level level, Exception exception, string format, object[] args)
        {
            if (!_log.IsEnabledFor(level)) return;
            var message = args != null && args.Length > 0 ? string.Format(CultureInfo.CurrentCulture, format, args) : format;
            _log.Log(typeof(Log4NetLogger), level, message, exception);
        }
    }

    public class Log4NetLoggerFactory : ILoggerFactory
    {
        public ILogger GetLogger(Type type) => new Log4NetLogger(type);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ILogger GetCurrentClassLogger() => GetLogger(new StackFrame(1, false).GetMethod().DeclaringType);
    }

    /// <summary>Binds one ILoggerFactory and an ILogger named after the type it is injected into.</summary>
    public class Log4NetModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ILoggerFactory>().To<Log4NetLoggerFactory>().InSingletonScope();
            Bind<ILogger>().ToMethod(ctx => ctx.Kernel.Get<ILoggerFactory>().GetLogger(ctx.Request.Target?.Member.ReflectedType ?? typeof(object)));
        }
    }
}
