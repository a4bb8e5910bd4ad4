using System.Collections.Generic;
using System.Drawing;
using Rhino.Geometry;

namespace GarroTec.Conduit.Classes
{
	/// <summary>An object that the HUD draws; the chart hands these on as they were computed.</summary>
	public interface iDrawObject
	{
	}

	/// <summary>Texts placed in a rectangle, such as an axis title or a category label.</summary>
	public class DrawText : iDrawObject
	{
		public DrawText(List<string> texts, Rectangle3d bounds, int horizontalAlignment, int verticalAlignment, List<Color> colors, bool vertical, clsFontStyle[] fonts)
		{
			this.Texts = texts;
			this.Bounds = bounds;
			this.HorizontalAlignment = horizontalAlignment;
			this.VerticalAlignment = verticalAlignment;
			this.Colors = colors;
			this.Vertical = vertical;
			this.Fonts = fonts;
		}

		public List<string> Texts { get; }
		public Rectangle3d Bounds { get; }
		public int HorizontalAlignment { get; }
		public int VerticalAlignment { get; }
		public List<Color> Colors { get; }
		public bool Vertical { get; }
		public clsFontStyle[] Fonts { get; }
	}

	/// <summary>Lines such as an axis, drawn in their curve styles.</summary>
	public class DrawLines : iDrawObject
	{
		public DrawLines(List<Line> lines, List<int> weights, List<Color> colors, clsCurveStyle[] styles, double scale)
		{
			this.Lines = lines;
			this.Weights = weights;
			this.Colors = colors;
			this.Styles = styles;
			this.Scale = scale;
		}

		public List<Line> Lines { get; }
		public List<int> Weights { get; }
		public List<Color> Colors { get; }
		public clsCurveStyle[] Styles { get; }
		public double Scale { get; }
	}

	/// <summary>One mesh a series, each coloured from the palette.</summary>
	public class DrawMeshGroup : iDrawObject
	{
		public DrawMeshGroup(List<Mesh> meshes, int edgeWeight, clsPaletteStyle palette, bool showEdges)
		{
			this.Meshes = meshes;
			this.EdgeWeight = edgeWeight;
			this.Palette = palette;
			this.ShowEdges = showEdges;
		}

		public List<Mesh> Meshes { get; }
		public int EdgeWeight { get; }
		public clsPaletteStyle Palette { get; }
		public bool ShowEdges { get; }
	}

	/// <summary>One list of line segments a series, each with its weight, coloured from the palettes.</summary>
	public class DrawLineGroup : iDrawObject
	{
		public DrawLineGroup(List<List<Line>> series, List<int> weights, clsPaletteStyle[] palettes)
		{
			this.Series = series;
			this.Weights = weights;
			this.Palettes = palettes;
		}

		public List<List<Line>> Series { get; }
		public List<int> Weights { get; }
		public clsPaletteStyle[] Palettes { get; }
	}
}
