// A plain stand-in for Grasshopper's component kernel, which no registry serves: only what the
// Draw Chart component calls, and the host's part of keeping its parameters, taking data on its
// inputs, solving it and keeping its output and runtime messages for the caller.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
	public enum GH_ParamAccess { item, list, tree }

	[Flags]
	public enum GH_Exposure { hidden = 1, obscure = 2 }

	public enum GH_RuntimeMessageLevel { Warning }

	public abstract class GH_Component
	{
		private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();
		private Bitmap iconCache;

		/// <summary>The host shows the names in its ribbon; this stand-in has no ribbon and keeps none of them.</summary>
		protected GH_Component(string name, string nickname, string description, string category, string subCategory)
		{
			this.RegisterInputParams(new GH_InputParamManager(this.Inputs));
			this.RegisterOutputParams(new GH_OutputParamManager(this.Outputs));
		}

		public List<GH_Parameter> Inputs { get; } = new List<GH_Parameter>();
		public List<GH_Parameter> Outputs { get; } = new List<GH_Parameter>();
		public string Message { get; set; }
		public abstract GH_Exposure Exposure { get; }
		public abstract Guid ComponentGuid { get; }
		protected abstract Bitmap Icon { get; }
		public Bitmap Icon_24x24 => this.iconCache ?? (this.iconCache = this.Icon);

		public void DestroyIconCache() => this.iconCache = null;
		public virtual bool Write(GH_IWriter writer) => true;
		public virtual bool Read(GH_IReader reader) => true;

		public void AppendMenuItems(ToolStripDropDown menu) => this.AppendAdditionalComponentMenuItems(menu);
		protected virtual void AppendAdditionalComponentMenuItems(ToolStripDropDown menu) { }

		public static ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text, EventHandler click, bool enabled, bool @checked)
		{
			var item = new ToolStripMenuItem(text, null, click) { Enabled = enabled, Checked = @checked };
			menu.Items.Add(item);
			return item;
		}

		public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text) => this.messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
		public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) => this.messages.Where(m => m.Key == level).Select(m => m.Value).ToList();

		/// <summary>
		/// Solves again when asked to recompute: a required input without data gets a warning and
		/// the component is not solved.
		/// </summary>
		public void ExpireSolution(bool recompute)
		{
			if (!recompute) return;
			this.messages.Clear();
			this.Outputs.ForEach(o => o.Data = new GH_Structure<object>());
			var missing = this.Inputs.Where(p => !p.Optional && !p.Data.Any()).ToList();
			missing.ForEach(p => this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Input parameter {p.Name} has no data"));
			if (missing.Count == 0) this.SolveInstance(new GH_DataAccess(this));
		}

		protected abstract void RegisterInputParams(GH_InputParamManager pManager);
		protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
		protected abstract void SolveInstance(IGH_DataAccess DA);
	}

	/// <summary>An input or output of a component and the data on it, one branch a path.</summary>
	public class GH_Parameter
	{
		public GH_Parameter(string name) { this.Name = name; }

		public string Name { get; }
		public bool Optional { get; set; }
		public GH_Structure<object> Data { get; set; } = new GH_Structure<object>();

		/// <summary>Puts the items on one path in place of what the parameter held.</summary>
		public void SetData(params object[] items) => this.SetTree(items);

		/// <summary>Puts one branch a series on paths {0}, {1}, … in place of what the parameter held.</summary>
		public void SetTree(params object[][] branches)
		{
			this.Data = new GH_Structure<object>();
			for (int i = 0; i < branches.Length; i++)
				foreach (var item in branches[i].Where(item => item != null))
					this.Data.Append(item is string s ? new GH_String(s) : item is double || item is int ? new GH_Number(Convert.ToDouble(item)) : item, new GH_Path(i));
		}
	}

	public class GH_InputParamManager
	{
		private readonly List<GH_Parameter> inputs;

		internal GH_InputParamManager(List<GH_Parameter> inputs) { this.inputs = inputs; }

		public GH_Parameter this[int index] => this.inputs[index];

		public void AddRectangleParameter(string name, string nickname, string description, GH_ParamAccess access) => this.Add(name);
		public void AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double? @default = null) => this.Add(name, @default);
		public void AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default = null) => this.Add(name, @default);
		public void AddIntervalParameter(string name, string nickname, string description, GH_ParamAccess access) => this.Add(name);
		public void AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, IEnumerable<int> @default) => this.Add(name, @default.Cast<object>().ToArray());
		public void AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => this.Add(name);

		private void Add(string name, params object[] defaults)
		{
			var param = new GH_Parameter(name);
			param.SetData(defaults);
			this.inputs.Add(param);
		}
	}

	public class GH_OutputParamManager
	{
		private readonly List<GH_Parameter> outputs;

		internal GH_OutputParamManager(List<GH_Parameter> outputs) { this.outputs = outputs; }

		public void Register_GenericParam(string name, string nickname, string description) => this.outputs.Add(new GH_Parameter(name));
	}
}
