// Stand-in for the mobile backend SDK: the error a call answers with.
using System;

namespace NCMB
{
	public class NCMBException : Exception
	{
		public NCMBException(string message) : base(message)
		{
		}
	}
}
