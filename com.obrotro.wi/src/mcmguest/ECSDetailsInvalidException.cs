using System;

namespace com.obrotro.wi.mcmguest {
	
	/// <summary> 
	///         Guest details were not accepted by ECS.
	///     
	/// </summary>
	public class ECSDetailsInvalidException : WIException {
		
		/// <summary> 
		///             Constructor.
		///         
		/// </summary>
		public ECSDetailsInvalidException(System.String msg) : base(msg) {
		}
	}
} // namespace com.obrotro.wi.mcmguest
