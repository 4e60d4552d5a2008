namespace PelsaVo
{
	public class LocationFixed
	{
		private const double pi = 3.14159265358979324;
		private const double a = 6378245.0;
		private const double ee = 0.00669342162296594323;
		public LocationFixed(){}

		/// <summary>
		/// Results come back only through the out parameters. Latitude comes before longitude, both
		/// on the way in and on the way out.
		/// </summary>
		public static void transform(double wgLat, double wgLon,out double mgLat, out double mgLon){}
	}
}
