using System.Runtime.Serialization;

namespace QUARONIX.CurveFitting {

	/// <summary>Exceptions for problems encountered while fitting a curve.</summary>
	[System.Serializable]
	public class FitterException : System.Exception {
		// Use the serializable exception pattern as described
		// in http://msdn.microsoft.com/en-us/library/ms229064.aspx
		#region Constructors (critical to the serializable exception pattern)

		/// <summary>Create a default-initialized exception.</summary>
		public FitterException() : base() { }

		/// <summary>Create an exception having the desired message.</summary>
		/// <param name="msg">Text of the exception message returned.</param>
		public FitterException( string msg ) : base( msg ) { }

		/// <summary>Create an exception having the desired message.</summary>
		/// <param name="msg">Text of the exception message returned.</param>
		public FitterException( string msg, System.Exception inner ) : base( msg, inner ) { }

		/// <summary>Reconstitute a previously serialized exception.</summary>
		public FitterException( SerializationInfo info, StreamingContext ctx ) : base( info, ctx ) {
		}

		#endregion
	}
}
