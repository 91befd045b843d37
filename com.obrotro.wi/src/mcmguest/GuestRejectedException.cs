using System;

namespace com.obrotro.wi.mcmguest {
	
	/// <summary> 
	///         The submitted guest details are invalid.
	///     
	/// </summary>
	public class GuestRejectedException : WIException {
		
		/// <summary> 
		///             Constructor.
		///         
		/// </summary>
		public GuestRejectedException(System.String msg) : base (msg) {
		}
	}
} // namespace com.obrotro.wi.mcmguest
