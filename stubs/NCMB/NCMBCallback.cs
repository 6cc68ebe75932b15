// Stand-in for the mobile backend SDK: the callbacks of its calls.
using System.Collections.Generic;

namespace NCMB
{
	public delegate void NCMBCallback(NCMBException error);

	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);

	public delegate void NCMBCountCallback(int count, NCMBException error);

	public delegate void NCMBGetFileCallback(byte[] data, NCMBException error);
}
