// A plain stand-in for Grasshopper's data access, which no registry serves: it reads the data on
// a component's inputs, converting as the component asks, and keeps what it sets on an output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
	public interface IGH_DataAccess
	{
		bool GetData<T>(int index, ref T destination);
		bool GetDataList<T>(int index, List<T> list);
		bool GetDataTree<T>(int index, out GH_Structure<T> tree);
		bool SetDataList(int index, IEnumerable data);
	}

	internal class GH_DataAccess : IGH_DataAccess
	{
		private readonly GH_Component component;

		internal GH_DataAccess(GH_Component component) { this.component = component; }

		/// <summary>An item input takes the first item on it.</summary>
		public bool GetData<T>(int index, ref T destination)
		{
			var found = TryCast(this.component.Inputs[index].Data.AllData(true).FirstOrDefault(), out T value);
			if (found) destination = value;
			return found;
		}

		public bool GetDataList<T>(int index, List<T> list)
		{
			int count = list.Count;
			foreach (var item in this.component.Inputs[index].Data.AllData(true))
				if (TryCast(item, out T value)) list.Add(value);
			return list.Count > count;
		}

		public bool GetDataTree<T>(int index, out GH_Structure<T> tree)
		{
			tree = new GH_Structure<T>();
			var data = this.component.Inputs[index].Data;
			for (int i = 0; i < data.Paths.Count; i++)
				foreach (var item in data.get_Branch(i))
					if (TryCast(item, out T value)) tree.Append(value, data.Paths[i]);
			return true;
		}

		public bool SetDataList(int index, IEnumerable data)
		{
			this.component.Outputs[index].SetData(data.Cast<object>().ToArray());
			return true;
		}

		/// <summary>The item itself when it is of the asked type, else the value a number or text holds.</summary>
		private static bool TryCast<T>(object item, out T value)
		{
			if (!(item is T))
			{
				if (item is GH_Number number) item = typeof(T) == typeof(int) ? (object)Convert.ToInt32(number.Value) : number.Value;
				else if (item is GH_String text) item = text.Value;
			}
			value = item is T cast ? cast : default(T);
			return item is T;
		}
	}
}
