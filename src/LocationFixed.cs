/*
 * Shifts a latitude and longitude pair by an offset built from two trigonometric polynomials,
 * which are evaluated relative to longitude 105 and latitude 35.
 */
namespace PelsaVo
{
	public class LocationFixed
	{
		private const double pi = 3.14159265358979324;
		private const double a = 6378245.0;
		private const double ee = 0.00669342162296594323;
		public LocationFixed(){}

		public static void transform(double wgLat, double wgLon,out double mgLat, out double mgLon)
		{
			double dLat = transformLat(wgLon - 105.0, wgLat - 35.0);
			double dLon = transformLon(wgLon - 105.0, wgLat - 35.0);
			double radLat = wgLat / 180.0 * pi;
			double magic = System.Math.Sin(radLat);
			magic = 1 - ee * magic * magic;
			double sqrtMagic = System.Math.Sqrt(magic);
			// The polynomial values are distances; dividing by the radius terms built from a and
			// ee, then multiplying by 180/pi, turns them into degrees.
			dLat = (dLat * 180.0) / ((a * (1 - ee)) / (magic * sqrtMagic) * pi);
			dLon = (dLon * 180.0) / (a / sqrtMagic * System.Math.Cos(radLat) * pi);
			// Each output is its input plus the offset, so the result stays close to the input.
			mgLat = wgLat + dLat;
			mgLon = wgLon + dLon;
		}

		private static double transformLat(double x, double y)
		{
			// At x = 0 and y = 0 every sine and the square root are zero, so this returns -100 and
			// transformLon returns 300.
			double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * System.Math.Sqrt(System.Math.Abs(x));
			ret += (20.0 * System.Math.Sin(6.0 * x * pi) + 20.0 * System.Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
			ret += (20.0 * System.Math.Sin(y * pi) + 40.0 * System.Math.Sin(y / 3.0 * pi)) * 2.0 / 3.0;
			ret += (160.0 * System.Math.Sin(y / 12.0 * pi) + 320 * System.Math.Sin(y * pi / 30.0)) * 2.0 / 3.0;
			return ret;
		}

		private static double transformLon(double x, double y)
		{
			double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * System.Math.Sqrt(System.Math.Abs(x));
			ret += (20.0 * System.Math.Sin(6.0 * x * pi) + 20.0 * System.Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
			ret += (20.0 * System.Math.Sin(x * pi) + 40.0 * System.Math.Sin(x / 3.0 * pi)) * 2.0 / 3.0;
			ret += (150.0 * System.Math.Sin(x / 12.0 * pi) + 300.0 * System.Math.Sin(x / 30.0 * pi)) * 2.0 / 3.0;
			return ret;
		}
	}
}
