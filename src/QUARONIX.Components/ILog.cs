/*
 * Defines a logging contract with five severity levels, each offered as an enabled check, a plain
 * message, a message with an exception, and a format-string form.
 */
using System;

namespace QUARONIX.Components
{
	/// <summary>
	/// Interface class that wraps functionality of a common logger.
	/// </summary>
	public interface ILog
	{
		/// <summary>
		/// Callers can test these flags before building costly messages.
		/// </summary>
		bool IsDebugEnabled { get; }
		bool IsInfoEnabled { get; }
		bool IsWarnEnabled { get; }
		bool IsErrorEnabled { get; }
		bool IsFatalEnabled { get; }

		void Debug(object message);
		void Info(object message);
		void Warn(object message);
		void Error(object message);
		void Fatal(object message);

		void Debug(object message, Exception t);
		void Info(object message, Exception t);
		void Warn(object message, Exception t);
		void Error(object message, Exception t);
		void Fatal(object message, Exception t);

		void Debugf(string format, params object[] args);
		void Infof(string format, params object[] args);
		void Warnf(string format, params object[] args);
		void Errorf(string format, params object[] args);
		/// <summary>
		/// Only Error has a format overload that also takes an exception; it comes first so the
		/// params arguments can follow.
		/// </summary>
		void Errorf(Exception t, string format, params object[] args);
		void Fatalf(string format, params object[] args);
	}
}
