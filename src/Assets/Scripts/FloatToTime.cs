// Seconds shown as minutes and seconds, e.g. 125 with "#0:00" -> 2:05
public static class FloatToTime
{
	public static string FloatToTimeConversion(float seconds, string format)
	{
		int total = (int)seconds;
		return (total / 60 * 100 + total % 60).ToString(format);
	}
}
