/*
 * Exception that ManagedIniReader throws for INI lines it cannot parse; it derives from
 * ApplicationException.
 */
using System;

namespace Branevik.Util
{
	public class ManagedIniException : ApplicationException
	{
		public ManagedIniException(string message)
            : base(message)
		{
		}

		public ManagedIniException()
		{
		}
	}
}
