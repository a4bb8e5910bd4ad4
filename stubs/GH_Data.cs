// A plain stand-in for Grasshopper's data types, which no registry serves: the number and text
// wrappers and the tree of data, one branch a path, with only the members the component calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel.Types
{
	public class GH_Number
	{
		public GH_Number(double value) { this.Value = value; }

		public double Value { get; }
	}

	public class GH_String
	{
		public GH_String(string value) { this.Value = value; }

		public string Value { get; }
		public bool IsValid => this.Value != null;
	}
}

namespace Grasshopper.Kernel.Data
{
	public class GH_Path
	{
		private readonly int[] indices;

		public GH_Path(params int[] indices) { this.indices = indices; }

		public override bool Equals(object obj) => obj is GH_Path other && this.indices.SequenceEqual(other.indices);
		public override int GetHashCode() => this.indices.Aggregate(17, (hash, index) => hash * 31 + index);
	}

	public class GH_Structure<T> : IEnumerable<T>
	{
		/// <summary>
		/// Paths stay in the order they were first appended; Grasshopper's GH_Structure keeps its
		/// branches sorted by path.
		/// </summary>
		private readonly List<GH_Path> paths = new List<GH_Path>();
		private readonly List<List<T>> branches = new List<List<T>>();

		public IList<GH_Path> Paths => this.paths;

		public void Append(T data, GH_Path path)
		{
			int index = this.paths.IndexOf(path);
			if (index < 0)
			{
				this.paths.Add(path);
				this.branches.Add(new List<T>());
				index = this.paths.Count - 1;
			}
			this.branches[index].Add(data);
		}

		public IList get_Branch(int index) => this.branches[index];
		public IList get_Branch(GH_Path path) => this.branches[this.paths.IndexOf(path)];
		public IEnumerable<T> AllData(bool skipNulls) => this.branches.SelectMany(b => b).Where(d => !skipNulls || d != null);

		public IEnumerator<T> GetEnumerator() => this.AllData(false).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
	}
}
