/*
 * Grasshopper component that turns a numeric data tree into HUD chart drawing objects as column,
 * bar or line charts. Three mutually exclusive flags hold the chart type. The context menu sets
 * them, they are saved with the document, and they drive the component's message and icon.
 * SolveInstance reads the boundary, data, labels, padding and style inputs. It derives the value
 * range and category count, then lays out titles, axis lines, category labels and the series
 * geometry inside the boundary. The resulting list of draw objects goes to the single output.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using GarroTec.Conduit.Classes;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;

namespace GarroTec.Conduit
{
	/// <summary>
	/// Category and data are laid out on swapped axes depending on type: column and line charts
	/// place categories along X and values along Y, while bar charts place values along X and
	/// categories along Y.
	/// </summary>
	public class nodeDrawChart_OBSOLETE : GH_Component
	{
		/// <summary>
		/// Exactly one of these three flags is meant to be true; the menu handlers keep that by
		/// clearing the other two whenever one is set.
		/// </summary>
		private bool _columnChart;
		private bool _barChart;
		private bool _lineChart;

		public nodeDrawChart_OBSOLETE()
		  : base("Draw Chart", "HUD Chart", "Draw a chart in the HUD", "GarroTec", "HUD")
		{
			this._columnChart = true;
			this._barChart = false;
			this._lineChart = false;
			this.UpdateMessage();
		}
		/// <summary>
		/// The chart type is stored as three separate booleans, and Read below expects the same
		/// keys.
		/// </summary>
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{

			writer.SetBoolean("IsColumn", this._columnChart);
			writer.SetBoolean("IsBar", this._barChart);
			writer.SetBoolean("IsLine", this._lineChart);
			return base.Write(writer);
		}

		/// <summary>
		/// TryGetBoolean leaves a field as it was when its key is absent, so older files without
		/// these keys keep the column default from the constructor.
		/// </summary>
		public override bool Read(GH_IO.Serialization.GH_IReader reader)
		{

			reader.TryGetBoolean("IsColumn", ref _columnChart);
			reader.TryGetBoolean("IsBar", ref _barChart);
			reader.TryGetBoolean("IsLine", ref _lineChart);
			// The message and icon depend on the flags just read, so they are refreshed before the
			// base read finishes.
			this.UpdateMessage();
			return base.Read(reader);
		}

		/// <summary>
		/// Each item shows a check mark from its flag, so the current type appears checked in the
		/// menu.
		/// </summary>
		protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
		{

			GH_Component.Menu_AppendItem(menu, "Column Chart", this.CheckColumnType, true, this._columnChart);
			GH_Component.Menu_AppendItem(menu, "Bar Chart", this.CheckBarType, true, this._barChart);
			GH_Component.Menu_AppendItem(menu, "Line Chart", this.CheckLineType, true, this._lineChart);
		}

		/// <summary>
		/// Picking the type that is already active does nothing, which avoids a needless recompute;
		/// otherwise the flags are switched and the solution is expired so the chart is redrawn.
		/// </summary>
		private void CheckColumnType(object sender, EventArgs e)
		{
			if (!this._columnChart)
			{
				this._columnChart = true;
				this._barChart = false;
				this._lineChart = false;
				this.UpdateMessage();
				this.ExpireSolution(true);
			}
		}
		private void CheckBarType(object sender, EventArgs e)
		{
			if (!this._barChart)
			{
				this._barChart = true;
				this._columnChart = false;
				this._lineChart = false;
				this.UpdateMessage();
				this.ExpireSolution(true);
			}
		}

		private void CheckLineType(object sender, EventArgs e)
		{
			if (!this._lineChart)
			{
				this._lineChart = true;
				this._columnChart = false;
				this._barChart = false;
				this.UpdateMessage();
				this.ExpireSolution(true);
			}
		}

		/// <summary>
		/// The icon getter reads the same flags, so the cached icon is dropped before the message
		/// changes. Line is the fallback when neither column nor bar is set.
		/// </summary>
		private void UpdateMessage()
		{
			this.DestroyIconCache();
			if (this._columnChart)
				this.Message = "Column";
			else if (this._barChart)
				this.Message = "Bar";
			else
				this.Message = "Line";
		}
		/// <summary>
		/// The hidden and obscure flags keep the component off the toolbar, while existing
		/// instances in saved files still load.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.hidden | GH_Exposure.obscure;


		/// <summary>
		/// Grasshopper matches saved components by this id, so changing it would stop existing
		/// documents from resolving this component.
		/// </summary>
		public override Guid ComponentGuid => new Guid("357b6395-07d2-43e6-bf9a-13bb43c89f8b");


		protected override System.Drawing.Bitmap Icon
		{
			get
			{
				if (this._columnChart)
					return Properties.Resources.PG_Conduit_Column;
				else if (this._barChart)
					return Properties.Resources.PG_Conduit_Bar;
				else
					return Properties.Resources.PG_Conduit_LineChart;
			}
		}

		/// <summary>
		/// Only the boundary at index 0 is required. Indices 10 to 13 are generic so they can take
		/// either a style object or a plain text name, which SolveInstance sorts out.
		/// </summary>
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddRectangleParameter("Boundary", "Bound", "Boundary for chart", GH_ParamAccess.item);
			pManager.AddNumberParameter("Data", "Data", "DataTree of chart values (one path for each series)", GH_ParamAccess.tree);
			pManager.AddTextParameter("Categories", "Categories", "Optional list of categories", GH_ParamAccess.list);
			pManager.AddTextParameter("Category Axis Title", "CatTitle", "Category Axis Title", GH_ParamAccess.item, "");
			pManager.AddTextParameter("Value Axis Title", "ValTitle", "Value Axis Title", GH_ParamAccess.item, "");
			pManager.AddIntervalParameter("Value axis range", "ValueRange", "Optional preset range for min/max values on the Axis", GH_ParamAccess.item);
			pManager.AddNumberParameter("Axis Padding", "AxisPad", "Padding for axis labels as pct of chart dimensions", GH_ParamAccess.item, 0.1);
			pManager.AddNumberParameter("Category Padding", "CatPad", "Padding size for category labels as pct of chart dimensions", GH_ParamAccess.item, 0.1);
			pManager.AddNumberParameter("Category Spacing", "CatSpace", "Spacing between categories", GH_ParamAccess.item, 0.2);
			// When the line weight list is empty, a default of 2 is still applied in
			// SolveInstance.
			pManager.AddIntegerParameter("Line Weight", "Thick", "Line Weight for line graph series", GH_ParamAccess.list, new List<int> { 2 });
			pManager.AddGenericParameter("Chart Font", "Font", "Font for text objects in chart", GH_ParamAccess.item);
			pManager.AddGenericParameter("Color Palette", "Palette", "Color palette to use for chart", GH_ParamAccess.item);
			pManager.AddGenericParameter("Category Axis Style", "CatStyle", "Curve style settings for category axis", GH_ParamAccess.item);
			pManager.AddGenericParameter("Value Axis Style", "ValStyle", "Curve style settings for value axis (default is no axis)", GH_ParamAccess.item);

			pManager[1].Optional = true;
			pManager[2].Optional = true;
			pManager[3].Optional = true;
			pManager[4].Optional = true;
			pManager[5].Optional = true;
			pManager[6].Optional = true;
			pManager[7].Optional = true;
			pManager[8].Optional = true;
			pManager[9].Optional = true;
			pManager[10].Optional = true;
			pManager[11].Optional = true;
			pManager[12].Optional = true;
			pManager[13].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.Register_GenericParam("HUD Drawing Object", "DrawObjs", "HUD Chart Objects");
		}
		/// <summary>
		/// This method has three stages. First it gathers the inputs and defaults, then it scans
		/// the data for its range and category count, and then it builds draw objects for the
		/// active chart type. Output is set only when the chart is drawn. A line chart with fewer
		/// than two categories gets a warning and produces no output.
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			Rectangle3d bound = new Rectangle3d();
			DA.GetData(0, ref bound);
			GH_Structure<GH_Number> dataTree = new GH_Structure<GH_Number>();
			DA.GetDataTree(1, out dataTree);
			// An empty tree is replaced by a single zero at path {0}. This keeps the first-value
			// lookup below from finding nothing and gives the layout one series of one category.
			if (!dataTree.Any())
			{
				dataTree = new GH_Structure<GH_Number>();
				dataTree.Append(new GH_Number(0), new GH_Path(0));
				AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No data has been added for evaluation");
			}
			var cats = new List<string>();
			DA.GetDataList(2, cats);
			var catTitle = "";
			DA.GetData(3, ref catTitle);
			var valTitle = "";
			DA.GetData(4, ref valTitle);
			var iVals = new Interval(0, 0);
			// An interval of (0,0) marks "no preset range" and is tested later through its length.
			if (DA.GetData(5, ref iVals) == false) { iVals = new Interval(0, 0); }
			var axisPad = 0.0;
			DA.GetData(6, ref axisPad);
			var catPad = 0.0;
			DA.GetData(7, ref catPad);
			var catSpace = 0.0;
			DA.GetData(8, ref catSpace);
			var thick = new List<int>();
			DA.GetDataList(9, thick);
			if (thick.Count == 0)
			{
				thick.Add(2);
			}
			//default font
			clsFontStyle default_font = new clsFontStyle();
			default_font.styleName = "Default Font";
			default_font.unset = true;
			//default palette
			clsPaletteStyle default_pal = new clsPaletteStyle();
			default_pal.styleName = "Default Palette";
			default_pal.unset = true;
			//default axis line style
			clsCurveStyle default_catAxis = new clsCurveStyle();
			default_catAxis.styleName = "Default Axis";
			default_catAxis.unset = true;
			clsCurveStyle default_valAxis = new clsCurveStyle();
			default_valAxis.styleName = "None";
			default_valAxis.unset = true;

			// Each style input is handled the same way. A valid text value becomes a new style
			// carrying that name. Any other value is tried as the style object itself, and a
			// failed cast is swallowed so the default stays.
			if (default_font.unset)
			{
				object structure = new object();
				DA.GetData(10, ref structure);
				if (structure.GetType() == typeof(GH_String))
				{
					var strFont = (GH_String)structure;
					if (strFont.IsValid)
					{
						default_font = new clsFontStyle();
						default_font.styleName = strFont.Value;
						default_font.unset = true;
					}
				}
				else
				{
					try
					{
						DA.GetData(10, ref default_font);
					}
					catch { }
				}
			}

			if (default_pal.unset)
			{
				object structure = new object();
				DA.GetData(11, ref structure);
				if (structure.GetType() == typeof(GH_String))
				{
					var strPal = (GH_String)structure;
					if (strPal.IsValid)
					{
						default_pal = new clsPaletteStyle();
						default_pal.styleName = strPal.Value;
						default_pal.unset = true;
					}
				}
				else
				{
					try
					{
						DA.GetData(11, ref default_pal);
					}
					catch { }
				}
			}
			if (default_catAxis.unset)
			{
				object structure = new object();
				DA.GetData(12, ref structure);
				if (structure.GetType() == typeof(GH_String))
				{
					var strCatAxis = (GH_String)structure;
					if (strCatAxis.IsValid)
					{
						default_catAxis = new clsCurveStyle();
						default_catAxis.styleName = strCatAxis.Value;
						default_catAxis.unset = true;
					}
				}
				else
				{
					try
					{
						DA.GetData(12, ref default_catAxis);
					}
					catch { }
				}
			}
			if (default_valAxis.unset)
			{
				object structure = new object();
				DA.GetData(13, ref structure);
				if (structure.GetType() == typeof(GH_String))
				{
					var strValAxis = (GH_String)structure;
					if (strValAxis.IsValid)
					{
						default_valAxis = new clsCurveStyle();
						default_valAxis.styleName = strValAxis.Value;
						default_valAxis.unset = true;
					}
				}
				else
				{
					try
					{
						DA.GetData(13, ref default_valAxis);
					}
					catch { }
				}
			}

			// The running min and max start from the first value, so the range is the true data
			// extent even when every value is positive or every value is negative.
			var firstVal = (GH_Number)dataTree.AllData(true).FirstOrDefault();
			double minVal = firstVal.Value;
			double maxVal = firstVal.Value;
			// catCount is the larger of the label count and the longest branch. For example, 3
			// labels and branches of 2 and 5 values give 5 categories, and the shorter series are
			// padded with zeros below.
			int catCount = cats.Count;
			int pathCount = 1;
			foreach (var p in dataTree.Paths)
			{
				catCount = Math.Max(catCount, dataTree.get_Branch(p).Count);
				pathCount += 1;
			}

			foreach (var dat in dataTree.AllData(true))
			{
				var val = (GH_Number)dat;
				var value = val.Value;
				minVal = Math.Min(minVal, value);
				maxVal = Math.Max(maxVal, value);
			}

			if (_lineChart && catCount < 2)
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Line charts require at least two categories.");
			}
			else
			{


				// Padding inputs are fractions of the longer boundary side. For example, a 200 by
				// 100 boundary with a padding of 0.1 reserves 20 units.
				double unitLen = Math.Max(bound.X.Length, bound.Y.Length);
				double minLen = Math.Min(bound.X.Length, bound.Y.Length);
				double axisOffsetX = 0.0;
				double axisOffsetY = 0.0;
				// Only a preset interval with positive length is used. A (0,0) default or a
				// decreasing interval falls back to the data's own min to max.
				bool valAxisRange = iVals.Length > 0;
				if (valAxisRange == false) { iVals = new Interval(minVal, maxVal); }
				// rangeNorm is where zero sits within the value range, used as the baseline bars
				// grow from. For data from -5 to 15 it is 0.25, so bars start a quarter of the way
				// along the value axis. It stays 0 when a preset range is given or the data has no
				// negatives, so bars then start at the range minimum.
				double rangeNorm = minVal < 0 && !valAxisRange ? iVals.NormalizedParameterAt(0) : 0.0;

				var drawObjs = new List<iDrawObject>();

				var titlePlane = Plane.WorldXY;
				titlePlane.Origin = bound.Corner(0);
				// In a bar chart the category title takes a strip on the left and the value title
				// a strip along the bottom. The 0.9 factor leaves a small gap between each title
				// and the plot.
				if (_barChart)
				{
					if (catTitle != "")
					{
						axisOffsetX += axisPad * unitLen;
					}
					if (valTitle != "")
					{
						axisOffsetY += axisPad * unitLen;
					}
					// Category labels start at the left edge after the title strip but before the
					// category padding is added, so they sit in the padding band.
					var topAxisX = bound.Corner(0).X + axisOffsetX;
					if (valTitle != "")
					{
						drawObjs.Add(new DrawText(new List<string>() { valTitle }, new Rectangle3d(titlePlane,
							new Point3d(bound.Corner(0).X + axisOffsetX, bound.Corner(0).Y, 0),
							new Point3d(bound.Corner(1).X, bound.Corner(0).Y + axisOffsetY * 0.9, 0)),
							0, 0, new List<System.Drawing.Color>(), false,
							new clsFontStyle[] { default_font }));
					}
					if (catTitle != "")
					{
						drawObjs.Add(new DrawText(new List<string>() { catTitle }, new Rectangle3d(titlePlane,
							new Point3d(bound.Corner(0).X, bound.Corner(0).Y + axisOffsetY, 0),
							new Point3d(bound.Corner(0).X + axisOffsetX * 0.9, bound.Corner(3).Y, 0)),
							0, 0, new List<System.Drawing.Color>(), true,
							new clsFontStyle[] { default_font }));
					}
					if (cats.Count > 0)
					{
						axisOffsetX += catPad * unitLen;
					}
					var plotBound = new Interval(bound.Corner(0).Y + axisOffsetY, bound.Corner(3).Y);
					var catBound = new Interval(bound.Corner(0).X + axisOffsetX, bound.Corner(1).X);

					// In a bar chart the category axis is the vertical line at the zero baseline.
					// The value axis runs along the bottom of the plot area.
					if (default_catAxis.styleName != "None")
					{
						var catAxisLine = new Line(new Point3d(catBound.ParameterAt(rangeNorm), bound.Corner(0).Y + axisOffsetY, 0), new Point3d(catBound.ParameterAt(rangeNorm), bound.Corner(3).Y, 0));
						drawObjs.Add(new DrawLines(new List<Line> { catAxisLine }, new List<int>(), new List<System.Drawing.Color>(), new clsCurveStyle[] { default_catAxis }, 1.0));
					}
					if (default_valAxis.styleName != "None")
					{
						var valAxisLine = new Line(new Point3d(bound.Corner(0).X + axisOffsetX, bound.Corner(0).Y + axisOffsetY, 0), new Point3d(bound.Corner(1).X, bound.Corner(0).Y + axisOffsetY, 0));
						drawObjs.Add(new DrawLines(new List<Line> { valAxisLine }, new List<int>(), new List<System.Drawing.Color>(), new clsCurveStyle[] { default_valAxis }, 1.0));
					}

					// Gaps are catSpace times plot length divided by catCount+1, and each category
					// is split evenly among the series. For example, with catSpace 0.2, 4
					// categories, 2 series and a length of 100, the gap is 4 and each bar is
					// (100-20)/4/2 = 10 thick.
					var catGap = catSpace * (1 / (catCount + 1.0)) * plotBound.Length;
					var catLength = (plotBound.Length - (catGap * (catCount + 1))) / catCount / dataTree.Paths.Count;
					var catOff = plotBound.Min + catGap;



					var theseRects = new List<Mesh>();
					for (int p = 0; p < dataTree.Paths.Count; p++)
					{
						theseRects.Add(new Mesh());
					}

					// Branches are visited by position, not by path. Each bar is a quad from the
					// baseline to the value, stacked along Y, and catOff advances past every
					// series before the next gap is added.
					for (int c = 0; c < catCount; c++)
					{
						var subOff = catOff;
						for (int p = 0; p < dataTree.Paths.Count; p++)
						{
							var thisVal = 0.0;
							if (dataTree.get_Branch(p).Count > c)
							{
								thisVal = ((GH_Number)dataTree.get_Branch(p)[c]).Value;
							}
							var pt = catBound.ParameterAt(iVals.NormalizedParameterAt(thisVal));
							theseRects[p].Vertices.Add(new Point3d(catBound.ParameterAt(rangeNorm), catOff, 0));
							theseRects[p].Vertices.Add(new Point3d(pt, catOff, 0));
							theseRects[p].Vertices.Add(new Point3d(pt, catOff + catLength, 0));
							theseRects[p].Vertices.Add(new Point3d(catBound.ParameterAt(rangeNorm), catOff + catLength, 0));
							var cnt0 = theseRects[p].Vertices.Count - 4;
							theseRects[p].Faces.AddFace(cnt0, cnt0 + 1, cnt0 + 2, cnt0 + 3);


							catOff += catLength;
						}
						// subOff keeps where this category's bars began, so its label spans from
						// there to the end of its last bar.
						if (cats.Count > c)
						{
							drawObjs.Add(new DrawText(new List<string>() { cats[c] }, new Rectangle3d(titlePlane,
										new Point3d(topAxisX, subOff, 0),
										new Point3d(topAxisX + catPad * unitLen * 0.8, catOff, 0)),
										1, 0, new List<System.Drawing.Color>(), true,
			 new clsFontStyle[] { default_font }));
						}
						catOff += catGap;
					}
					// Each series' bars are collected into one mesh, so the palette is applied per
					// series rather than per bar.
					drawObjs.Add(new DrawMeshGroup(theseRects, 1, default_pal, false));
				}
				else
				{
					// In column and line charts the value title takes a strip on the left and the
					// category title a strip along the bottom, below the category label band.
					if (valTitle != "")
					{
						axisOffsetX += axisPad * unitLen;
					}
					if (catTitle != "")
					{
						axisOffsetY += axisPad * unitLen;
					}
					var valCenter = iVals.NormalizedParameterAt(0) * (bound.Corner(3).Y - (bound.Corner(0).Y + axisOffsetY));
					if (catTitle != "")
					{
						drawObjs.Add(new DrawText(new List<string>() { catTitle }, new Rectangle3d(titlePlane,
							new Point3d(bound.Corner(0).X + axisOffsetX, bound.Corner(0).Y, 0),
							new Point3d(bound.Corner(1).X, bound.Corner(0).Y + axisOffsetY * 0.8, 0)),
							0, 0, new List<System.Drawing.Color>(), false,
							new clsFontStyle[] { default_font }));
					}
					// The category label band is added after the category title is placed, so the
					// title sits below the labels.
					if (cats.Count > 0)
					{
						axisOffsetY += catPad * unitLen;
					}
					if (valTitle != "")
					{
						drawObjs.Add(new DrawText(new List<string>() { valTitle }, new Rectangle3d(titlePlane,
							 new Point3d(bound.Corner(0).X, bound.Corner(0).Y + axisOffsetY, 0),
							 new Point3d(bound.Corner(0).X + axisOffsetX * 0.8, bound.Corner(3).Y, 0)),
							 0, 0, new List<System.Drawing.Color>(), true,
			  new clsFontStyle[] { default_font }));
					}
					var plotBound = new Interval(bound.Corner(0).Y + axisOffsetY, bound.Corner(3).Y);
					var catBound = new Interval(bound.Corner(0).X + axisOffsetX, bound.Corner(1).X);

					// In column and line charts the category axis is horizontal at the zero
					// baseline and the value axis runs up the left edge of the plot. The value
					// axis is drawn only when a style other than the "None" default is given.
					if (default_catAxis.styleName != "None")
					{
						var catAxisLine = new Line(new Point3d(bound.Corner(0).X + axisOffsetX, plotBound.ParameterAt(rangeNorm), 0), new Point3d(bound.Corner(1).X, plotBound.ParameterAt(rangeNorm), 0));
						drawObjs.Add(new DrawLines(new List<Line> { catAxisLine }, new List<int>(), new List<System.Drawing.Color>(), new clsCurveStyle[] { default_catAxis }, 1.0));
					}
					if (default_valAxis.styleName != "None")
					{
						var valAxisLine = new Line(new Point3d(bound.Corner(0).X + axisOffsetX, bound.Corner(0).Y + axisOffsetY, 0), new Point3d(bound.Corner(0).X + axisOffsetX, bound.Corner(3).Y, 0));
						drawObjs.Add(new DrawLines(new List<Line> { valAxisLine }, new List<int>(), new List<System.Drawing.Color>(), new clsCurveStyle[] { default_valAxis }, 1.0));
					}


					// catsMax is the bottom edge of the plot, and category labels hang in the band
					// of catPad times unitLen just below it.
					double catsMax = bound.Corner(0).Y + axisOffsetY;
					// do stuff for column charts:
					if (_columnChart)
					{
						// Spacing follows the same formula as the bar chart, measured along the X
						// range instead of Y.
						var catGap = catSpace * (1 / (catCount + 1.0)) * catBound.Length;
						var catLength = (catBound.Length - (catGap * (catCount + 1))) / catCount / dataTree.Paths.Count;
						var catOff = catBound.Min + catGap;



						var theseRects = new List<Mesh>();
						for (int p = 0; p < dataTree.Paths.Count; p++)
						{
							theseRects.Add(new Mesh());
						}

						// Columns are quads from the baseline up or down to each value, placed
						// side by side per series within each category.
						for (int c = 0; c < catCount; c++)
						{
							var subOff = catOff;
							for (int p = 0; p < dataTree.Paths.Count; p++)
							{
								var thisVal = 0.0;
								if (dataTree.get_Branch(p).Count > c)
								{
									thisVal = ((GH_Number)dataTree.get_Branch(p)[c]).Value;
								}
								var pt = plotBound.ParameterAt(iVals.NormalizedParameterAt(thisVal));
								theseRects[p].Vertices.Add(new Point3d(catOff, plotBound.ParameterAt(rangeNorm), 0));
								theseRects[p].Vertices.Add(new Point3d(catOff, pt, 0));
								theseRects[p].Vertices.Add(new Point3d(catOff + catLength, pt, 0));
								theseRects[p].Vertices.Add(new Point3d(catOff + catLength, plotBound.ParameterAt(rangeNorm), 0));
								var cnt0 = theseRects[p].Vertices.Count - 4;
								theseRects[p].Faces.AddFace(cnt0, cnt0 + 1, cnt0 + 2, cnt0 + 3);


								catOff += catLength;
							}
							if (cats.Count > c)
							{
								drawObjs.Add(new DrawText(new List<string>() { cats[c] }, new Rectangle3d(titlePlane,
											new Point3d(subOff, catsMax - catPad * unitLen, 0),
											new Point3d(catOff, catsMax, 0)),
											1, 0, new List<System.Drawing.Color>(), false,
				 new clsFontStyle[] { default_font }));
							}
							catOff += catGap;
						}
						drawObjs.Add(new DrawMeshGroup(theseRects, 1, default_pal, false));
					}
					else
					if (_lineChart)
					{
						// build grid of points
						var seriesPoints = new List<List<Point3d>>();
						// Each category gets an equal slot and its point sits at the slot centre.
						// For example, a width of 100 with 4 categories gives steps of 25 and
						// points at 12.5, 37.5, 62.5 and 87.5 from the left.
						double catXStep = catBound.Length / catCount;
						double halfCatStep = catXStep * 0.5;
						double catX = catBound.Min + halfCatStep;
						for (int p = 0; p < dataTree.Paths.Count; p++)
						{
							seriesPoints.Add(new List<Point3d>());
						}
						for (int c = 0; c < catCount; c++)
						{
							for (int p = 0; p < dataTree.Paths.Count; p++)
							{
								// A series shorter than catCount is plotted as zero for its
								// missing categories, so every series has catCount points.
								var thisVal = 0.0;
								if (dataTree.get_Branch(p).Count > c)
								{
									thisVal = ((GH_Number)dataTree.get_Branch(p)[c]).Value;
								}
								var valY = plotBound.ParameterAt(iVals.NormalizedParameterAt(thisVal));
								seriesPoints[p].Add(new Point3d(catX, valY, 0));
							}
							if (cats.Count > c)
							{
								drawObjs.Add(new DrawText(new List<string>() { cats[c] }, new Rectangle3d(titlePlane,
											new Point3d(catX - halfCatStep, catsMax - catPad * unitLen, 0),
											new Point3d(catX + halfCatStep, catsMax, 0)),
											1, 0, new List<System.Drawing.Color>(), false,
				 new clsFontStyle[] { default_font }));
							}
							catX += catXStep;
						}
						var serLines = new List<List<Line>>();
						var serWeights = new List<int>();
						for (int p = 0; p < seriesPoints.Count; p++)
						{
							serLines.Add(new List<Line>());
							// Weights are matched to series by index and the last weight repeats.
							// For example, weights {2, 3} over three series give 2, 3, 3.
							serWeights.Add(thick.Count > p ? thick[p] : thick.Last());
							// Consecutive points are joined into segments, so catCount points make
							// catCount-1 lines per series.
							for (int c = 0; c < seriesPoints[p].Count - 1; c++)
							{
								serLines[p].Add(new Line(seriesPoints[p][c], seriesPoints[p][c + 1]));
							}
						}
						drawObjs.Add(new DrawLineGroup(serLines, serWeights, new clsPaletteStyle[] { default_pal }));
					}
				}


				// Draw objects are output in the order they were added: titles first, then axes,
				// labels and series geometry.
				DA.SetDataList(0, drawObjs);
			}
		}
	}

}
