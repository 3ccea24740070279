/*
 * Defines exceptions for errors reported by the board wrapper: HandelException can carry a numeric
 * error code that callers compare against known values, and IniFileException derives from it to
 * also record the board type tied to a configuration-file failure.
 */
using System;
using System.Runtime.Serialization;

namespace QUARONIX.Components
{
	[Serializable]
	public class HandelException : Exception
	{
		/// <summary>
		/// Holds 0 unless the (message, errCode) constructor set it; Mapping checks it against
		/// QUARONIX_NOT_ACTIVE to decide whether to swallow a failure or rethrow it.
		/// </summary>
		public int ErrorCode { get; private set; }

		public HandelException()
		{ }

		public HandelException(string Message, int errCode)
			: base(Message)
		{
			ErrorCode = errCode;
		}

		public HandelException(string Message)
			: base(Message)
		{ }

		public HandelException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		private HandelException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	[Serializable]
	public sealed class IniFileException : HandelException
	{
		/// <summary>
		/// Only the two constructors that take boardType set this field; the others leave it null.
		/// </summary>
		public String BoardType;

		public IniFileException()
		{ }

		public IniFileException(string message)
			: base(message)
		{ }

		public IniFileException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		public IniFileException(string message, String boardType)
			: base(message)
		{
			BoardType = boardType;
		}

		public IniFileException(string message, String boardType, Exception innerException)
			: base(message, innerException)
		{
			BoardType = boardType;
		}
	}
}
