// A plain stand-in for GH_IO, Grasshopper's document serialization, which no registry serves:
// one chunk that a component writes into and reads back, as a document save and reopen do.
using System.Collections.Generic;

namespace GH_IO.Serialization
{
	public interface GH_IWriter
	{
		void SetBoolean(string name, bool value);
	}

	public interface GH_IReader
	{
		bool TryGetBoolean(string name, ref bool value);
	}

	public class GH_Chunk : GH_IWriter, GH_IReader
	{
		private readonly Dictionary<string, bool> booleans = new Dictionary<string, bool>();

		public void SetBoolean(string name, bool value) => this.booleans[name] = value;

		public bool TryGetBoolean(string name, ref bool value)
		{
			bool found = this.booleans.TryGetValue(name, out bool stored);
			if (found) value = stored;
			return found;
		}
	}
}
