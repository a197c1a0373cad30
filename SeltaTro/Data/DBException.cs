/*
 * Exception type for the data layer; its constructors simply pass the message and inner exception
 * to Exception.
 */
using System;

namespace SeltaTro.Data
{
	/// <summary>
	/// Summary description for DBException.
	/// </summary>
	public class DBException : Exception
	{
		public DBException()
		{
		}
		public DBException(string message) : base( message ) {}
		public DBException(string message, Exception innerException) : base(message, innerException ) {}
	}
}
