namespace TorsaLin.Android.Core
{
	public partial class Resource
	{
		
		public partial class Layout
		{
			public static int TabLayout = 2130903040;
			public static int Toolbar = 2130903041;
		}
	}
}
