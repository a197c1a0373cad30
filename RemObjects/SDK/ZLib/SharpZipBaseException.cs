/*
 * Base exception for the compression code, passing message and inner exception through to
 * ApplicationException.
 */
using System;
namespace RemObjects.SDK.ZLib {
	public class SharpZipBaseException : ApplicationException {
		public SharpZipBaseException() {
		}

		public SharpZipBaseException(string msg) 
			: base(msg) 
		{	
		}
		
		public SharpZipBaseException(string message, Exception innerException) 
			: base(message, innerException) 
		{	
		}
	}
}
