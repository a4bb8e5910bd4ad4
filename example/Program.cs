// Does Grasshopper's part for the Draw Chart component through the stand-in in stubs/: places it,
// puts the command line's inputs on it, solves it, picks a chart type from its context menu,
// prints what it drew, then saves it and reopens it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarroTec.Conduit;
using GarroTec.Conduit.Classes;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Rhino.Geometry;

static class Program
{
	// The text inputs, by their option and input index.
	static readonly Dictionary<string, int> TextInputs = new Dictionary<string, int>
	{
		["--cattitle"] = 3, ["--valtitle"] = 4, ["--font"] = 10, ["--palette"] = 11, ["--catstyle"] = 12, ["--valstyle"] = 13,
	};

	static void Main(string[] args)
	{
		var options = new Dictionary<string, string>();
		// Arguments are read as option and value pairs, so a trailing option without a value is
		// dropped and a repeated option keeps its last value; "--type Bar Chart" must be quoted to
		// stay one value.
		for (int i = 0; i + 1 < args.Length; i += 2) options[args[i]] = args[i + 1];
		// Splits on commas, so "100,50" gives { 100, 50 }; text that is not a number makes
		// double.Parse throw a FormatException.
		double[] Numbers(string text) => text.Split(',').Select(double.Parse).ToArray();

		var component = new nodeDrawChart_OBSOLETE();
		foreach (var option in options)
		{
			var value = option.Value;
			// Text options go straight to their input, while the others are converted first;
			// "--data" splits series on ';' and numbers on ',', so "10,30;20" puts two branches on
			// paths {0} and {1}; "--type" names no input and is applied after solving.
			if (TextInputs.TryGetValue(option.Key, out int index)) component.Inputs[index].SetData(value);
			else if (option.Key == "--bound") component.Inputs[0].SetData(new Rectangle3d(Plane.WorldXY, Numbers(value)[0], Numbers(value)[1]));
			else if (option.Key == "--data") component.Inputs[1].SetTree(value.Split(';').Select(s => Numbers(s).Cast<object>().ToArray()).ToArray());
			else if (option.Key == "--cats") component.Inputs[2].SetData(value.Split(','));
			else if (option.Key == "--range") component.Inputs[5].SetData(new Interval(Numbers(value)[0], Numbers(value)[1]));
			else if (option.Key == "--weights") component.Inputs[9].SetData(value.Split(',').Select(int.Parse).Cast<object>().ToArray());
			else if (option.Key != "--type") throw new ArgumentException("Unknown option " + option.Key);
		}

		// Solves first, so the menu below acts on a solved component; picking a type other than
		// the current one solves again.
		component.ExpireSolution(true);
		if (options.TryGetValue("--type", out string type))
		{
			var menu = new ContextMenuStrip();
			component.AppendMenuItems(menu);
			// Single throws unless exactly one item's text equals the option, such as "Bar Chart",
			// "Column Chart" or "Line Chart".
			menu.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == type).PerformClick();
		}

		Console.WriteLine("Message: " + component.Message);
		foreach (var warning in component.RuntimeMessages(GH_RuntimeMessageLevel.Warning)) Console.WriteLine("Warning: " + warning);
		// AllData(true) flattens every branch of the first output and skips nulls; an object of a
		// type the switch in Print does not match prints nothing.
		foreach (var drawObject in component.Outputs[0].Data.AllData(true)) Print((iDrawObject)drawObject);

		// Writing into a chunk and reading it into a new component acts as saving and reopening;
		// the reopened component is not solved, so only its message, which names the chart type,
		// shows what was kept.
		var chunk = new GH_Chunk();
		component.Write(chunk);
		var reopened = new nodeDrawChart_OBSOLETE();
		reopened.Read(chunk);
		Console.WriteLine("Reopened: " + reopened.Message);
	}

	/// <summary>
	/// Keeps at most two decimals and leaves Z out, since the boundary is built on the world XY
	/// plane.
	/// </summary>
	static string P(Point3d point) => $"({point.X:0.##}, {point.Y:0.##})";

	static void Print(iDrawObject drawObject)
	{
		switch (drawObject)
		{
			case DrawText text:
				// Corner(0) and Corner(2) are opposite corners of the text's rectangle; only the
				// first font style is printed.
				Console.WriteLine($"Text \"{string.Join(" ", text.Texts)}\" {P(text.Bounds.Corner(0))}-{P(text.Bounds.Corner(2))} vertical={text.Vertical} font={text.Fonts[0].styleName}");
				break;
			case DrawLines lines:
				foreach (var line in lines.Lines) Console.WriteLine($"Line {P(line.From)}-{P(line.To)} style={lines.Styles[0].styleName}");
				break;
			case DrawMeshGroup meshes:
				Console.WriteLine("Mesh group, palette=" + meshes.Palette.styleName);
				for (int s = 0; s < meshes.Meshes.Count; s++)
				{
					var mesh = meshes.Meshes[s];
					for (int f = 0; f < mesh.Faces.Count; f++)
					{
						var face = mesh.Faces[f];
						// Each face is printed by its four vertex indices, so a triangle face
						// shows its third corner twice, because Rhino repeats C as D.
						var corners = new[] { face.A, face.B, face.C, face.D }.Select(v => P(mesh.Vertices[v]));
						Console.WriteLine($"  series {s} quad " + string.Join(" ", corners));
					}
				}
				break;
			case DrawLineGroup group:
				Console.WriteLine("Line group, palette=" + group.Palettes[0].styleName);
				for (int s = 0; s < group.Series.Count; s++)
					Console.WriteLine($"  series {s} weight {group.Weights[s]}: " + string.Join(" ", group.Series[s].Select(l => P(l.From) + "-" + P(l.To))));
				break;
		}
	}
}
