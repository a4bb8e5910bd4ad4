namespace GarroTec.Conduit.Classes
{
	/// <summary>A font style: a named style, or one given as an object on the Chart Font input.</summary>
	public class clsFontStyle
	{
		public string styleName;
		public bool unset;
	}

	/// <summary>A colour palette style, named or given on the Color Palette input.</summary>
	public class clsPaletteStyle
	{
		public string styleName;
		public bool unset;
	}

	/// <summary>A curve style for an axis line, named or given on an axis style input; "None" hides that axis.</summary>
	public class clsCurveStyle
	{
		public string styleName;
		public bool unset;
	}
}
