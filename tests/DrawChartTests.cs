/*
 * Checks the Draw Chart component end to end through the Grasshopper kernel classes: each test
 * builds a chart on a 100 x 100 boundary, sets inputs by index and solves by expiring the solution
 * or by picking a type from the context menu. The draw objects are then read from the first output
 * and turned by the helpers into strings of rounded X,Y corners, so the expected geometry can be
 * written as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarroTec.Conduit;
using GarroTec.Conduit.Classes;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;

public class DrawChartTests
{
	// A 100 x 100 boundary with spacing 0.3: for two categories and one series the gaps are 10
	// and the bars 35 wide, at 10..45 and 55..90. Category labels and titles take strips of 10.
	private static nodeDrawChart_OBSOLETE Chart(params object[][] data)
	{
		var chart = new nodeDrawChart_OBSOLETE();
		chart.Inputs[0].SetData(new Rectangle3d(Plane.WorldXY, 100, 100));
		chart.Inputs[1].SetTree(data);
		// Input 8 is the spacing, a share of the width that goes to the gaps: 0.3 x 100 = 30 is
		// split over the category count plus one, giving 3 gaps of 10, and the 70 left gives two
		// bars of 35.
		chart.Inputs[8].SetData(0.3);
		return chart;
	}

	/// <summary>
	/// Reads without solving, for use after Pick, which has already solved when the type changed.
	/// </summary>
	private static List<iDrawObject> Output(nodeDrawChart_OBSOLETE chart) => chart.Outputs[0].Data.AllData(true).Cast<iDrawObject>().ToList();

	private static List<iDrawObject> Solve(nodeDrawChart_OBSOLETE chart)
	{
		chart.ExpireSolution(true);
		return Output(chart);
	}

	/// <summary>
	/// Returns the menu, so a test can read which items are checked; Single throws unless exactly
	/// one item has the given text.
	/// </summary>
	private static ContextMenuStrip Pick(nodeDrawChart_OBSOLETE chart, string type)
	{
		var menu = new ContextMenuStrip();
		chart.AppendMenuItems(menu);
		menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == type).PerformClick();
		return menu;
	}

	private static string Xy(params Point3d[] points) => string.Join(" ", points.Select(p => $"{p.X:0.##},{p.Y:0.##}"));

	// Each quad of a series mesh, by its four corners.
	private static string[] Quads(List<iDrawObject> objs, int series)
	{
		// Single throws when the output holds no mesh group or several; series picks one mesh.
		var mesh = objs.OfType<DrawMeshGroup>().Single().Meshes[series];
		return Enumerable.Range(0, mesh.Faces.Count).Select(f => mesh.Faces[f])
			.Select(face => Xy(new[] { face.A, face.B, face.C, face.D }.Select(v => (Point3d)mesh.Vertices[v]).ToArray())).ToArray();
	}

	/// <summary>
	/// Only the first text of each label and two opposite corners of its bounds are compared.
	/// </summary>
	private static string[] Labels(List<iDrawObject> objs) =>
		objs.OfType<DrawText>().Select(t => t.Texts[0] + " " + Xy(t.Bounds.Corner(0), t.Bounds.Corner(2))).ToArray();

	private static string[] Axes(List<iDrawObject> objs) =>
		objs.OfType<DrawLines>().Select(l => l.Styles[0].styleName + " " + Xy(l.Lines[0].From, l.Lines[0].To)).ToArray();

	[Fact]
	public void ColumnChart_draws_a_quad_per_category_up_from_the_range_low_end_with_labels_below()
	{
		var chart = Chart(new object[] { 10.0, 30.0 });
		chart.Inputs[2].SetData("A", "B");
		chart.Inputs[5].SetData(new Interval(0, 40));
		var objs = Solve(chart);

		// The plot runs from the label strip at 10 up to 100: 10 is a quarter of the range, 30 three quarters.
		Assert.Equal(new[] { "10,10 10,32.5 45,32.5 45,10", "55,10 55,77.5 90,77.5 90,10" }, Quads(objs, 0));
		Assert.Equal(new[] { "A 10,0 45,10", "B 55,0 90,10" }, Labels(objs));
		// With no style inputs only the category axis is drawn, along the bottom edge of the plot.
		Assert.Equal(new[] { "Default Axis 0,10 100,10" }, Axes(objs));
	}

	[Fact]
	public void BarChart_draws_a_horizontal_quad_per_category_with_labels_at_the_left()
	{
		var chart = Chart(new object[] { 10.0, 30.0 });
		chart.Inputs[2].SetData("A", "B");
		chart.Inputs[5].SetData(new Interval(0, 40));
		Pick(chart, "Bar Chart");
		var objs = Output(chart);

		// Axes swap: the plot runs in x from 10 to 100, so 10 of the range 0..40 ends at 10 + 90 x
		// 0.25 = 32.5.
		Assert.Equal(new[] { "10,10 32.5,10 32.5,45 10,45", "10,55 77.5,55 77.5,90 10,90" }, Quads(objs, 0));
		Assert.Equal(new[] { "A 0,10 8,45", "B 0,55 8,90" }, Labels(objs));
	}

	[Fact]
	public void LineChart_joins_the_category_middles_per_series_and_reuses_the_last_weight()
	{
		var chart = Chart(new object[] { 10.0, 30.0 }, new object[] { 20.0, 20.0 }, new object[] { 40.0 });
		chart.Inputs[5].SetData(new Interval(0, 40));
		// Two weights for three series.
		chart.Inputs[9].SetData(1, 4);
		Pick(chart, "Line Chart");
		var group = Output(chart).OfType<DrawLineGroup>().Single();

		// With no categories the plot fills 0..100; each category is 50 wide, so the middles are
		// 25 and 75; 40 maps to 100, and the third series' missing second value is padded to 0.
		Assert.Equal(new[] { "25,25 75,75", "25,50 75,50", "25,100 75,0" }, group.Series.Select(s => Xy(s.Single().From, s.Single().To)));
		Assert.Equal(new[] { 1, 4, 4 }, group.Weights);
	}

	[Fact]
	public void Menu_checks_the_current_type_and_only_another_type_changes_it_and_solves_again()
	{
		var chart = Chart(new object[] { 10.0, 30.0 });
		Solve(chart);
		// Taken before the type changes, so the assertions below can show that picking Bar gives a
		// new icon.
		var columnIcon = chart.Icon_24x24;
		var menu = Pick(chart, "Bar Chart");

		Assert.Equal(new[] { "Column Chart True", "Bar Chart False", "Line Chart False" },
			menu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text + " " + i.Checked));
		Assert.Equal("Bar", chart.Message);
		Assert.NotSame(columnIcon, chart.Icon_24x24);
		Assert.Equal(24, chart.Icon_24x24.Width);
		// With no range the bars run from the zero line at x 0, and the largest value, 30, reaches
		// 100.
		Assert.Equal("0,55 100,55 100,90 0,90", Quads(Output(chart), 0)[1]);

		// Picking the current type again does not solve: the output keeps the old data.
		chart.Inputs[1].SetTree(new object[] { 40.0, 40.0 });
		Pick(chart, "Bar Chart");
		Assert.Equal("0,55 100,55 100,90 0,90", Quads(Output(chart), 0)[1]);
	}

	[Fact]
	public void Chart_type_is_saved_with_the_component_and_a_chunk_without_flags_keeps_column()
	{
		var chart = Chart(new object[] { 10.0, 30.0 });
		Pick(chart, "Line Chart");
		var chunk = new GH_Chunk();
		// The chart type is written as boolean flags.
		chart.Write(chunk);

		var reopened = Chart(new object[] { 10.0, 30.0 });
		reopened.Read(chunk);
		Assert.Equal("Line", reopened.Message);
		// The chart type that was read takes effect on the next solve.
		Assert.Single(Solve(reopened).OfType<DrawLineGroup>());

		var fromEmpty = Chart(new object[] { 10.0, 30.0 });
		// An empty chunk holds no flags, so the reader finds none and the chart stays a column
		// chart.
		fromEmpty.Read(new GH_Chunk());
		Assert.Equal("Column", fromEmpty.Message);
	}

	[Fact]
	public void Styles_are_named_by_text_or_passed_as_objects_and_None_hides_an_axis()
	{
		var chart = Chart(new object[] { 10.0, 30.0 });
		var font = new clsFontStyle { styleName = "Big" };
		var palette = new clsPaletteStyle { styleName = "Warm" };
		var valueAxis = new clsCurveStyle { styleName = "Dashed" };
		chart.Inputs[3].SetData("Month");
		chart.Inputs[10].SetData(font);
		chart.Inputs[11].SetData(palette);
		// The text "None" hides the category axis, while style objects are handed on by reference,
		// which Assert.Same checks.
		chart.Inputs[12].SetData("None");
		chart.Inputs[13].SetData(valueAxis);
		var objs = Solve(chart);

		Assert.Same(font, objs.OfType<DrawText>().Single().Fonts[0]);
		Assert.Same(palette, objs.OfType<DrawMeshGroup>().Single().Palette);
		Assert.Same(valueAxis, objs.OfType<DrawLines>().Single().Styles[0]);
		Assert.Equal(new[] { "Dashed 0,10 0,100" }, Axes(objs));

		// A category-axis style alone draws the category axis alone.
		chart.Inputs[12].SetData("Solid");
		// SetData with no items leaves input 13 empty.
		chart.Inputs[13].SetData();
		Assert.Equal(new[] { "Solid 0,10 100,10" }, Axes(Solve(chart)));
	}

	[Theory]
	[InlineData(false, "10,25 10,0 45,0 45,25", "55,25 55,100 90,100 90,25")]
	[InlineData(true, "10,0 10,12.5 45,12.5 45,0", "55,0 55,62.5 90,62.5 90,0")]
	public void Bars_start_at_the_zero_line_without_a_range_and_at_the_range_low_end_with_one(bool range, string first, string second)
	{
		var chart = Chart(new object[] { -10.0, 30.0 });
		if (range) chart.Inputs[5].SetData(new Interval(-20, 60));

		// Without a range the data -10..30 fills 0..100, so zero lies at 25; with the range
		// -20..60, bars start at its low end, at 0, and -10 reaches 12.5 and 30 reaches 62.5.
		Assert.Equal(new[] { first, second }, Quads(Solve(chart), 0));
	}

	[Fact]
	public void A_short_series_is_padded_with_zeros_up_to_the_longest_series_or_the_category_count()
	{
		// Three categories of two series with spacing 0.4: gaps and bars are all 10 wide.
		var chart = Chart(new object[] { 10.0, 30.0 }, new object[] { 20.0 });
		chart.Inputs[2].SetData("A", "B", "C");
		chart.Inputs[5].SetData(new Interval(0, 40));
		chart.Inputs[8].SetData(0.4);
		var objs = Solve(chart);

		// Each category holds one bar of each series side by side: category A has its bars at
		// 10..20 and 20..30, and the next category starts 10 further, at 40; missing values become
		// flat quads on the baseline at y 10.
		Assert.Equal(new[] { "10,10 10,32.5 20,32.5 20,10", "40,10 40,77.5 50,77.5 50,10", "70,10 70,10 80,10 80,10" }, Quads(objs, 0));
		Assert.Equal(new[] { "20,10 20,55 30,55 30,10", "50,10 50,10 60,10 60,10", "80,10 80,10 90,10 90,10" }, Quads(objs, 1));
	}

	[Fact]
	public void Empty_data_warns_and_is_charted_as_one_zero()
	{
		var chart = Chart();
		var objs = Solve(chart);

		// This warning comes from the component itself and not from the host's check for inputs
		// without data.
		Assert.Equal(new[] { "No data has been added for evaluation" }, chart.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		// One bar of zero height: the spacing 30 is split into two gaps of 15, leaving 70 for the
		// bar.
		Assert.Equal(new[] { "15,0 15,0 85,0 85,0" }, Quads(objs, 0));
	}

	[Fact]
	public void A_line_chart_with_one_category_warns_and_outputs_nothing()
	{
		var chart = Chart(new object[] { 10.0 });
		Pick(chart, "Line Chart");

		Assert.Equal(new[] { "Line charts require at least two categories." }, chart.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		// Pick solved the chart, yet nothing was put on the output.
		Assert.Empty(Output(chart));
	}
}
