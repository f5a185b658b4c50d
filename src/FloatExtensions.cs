public static class FloatExtensions
{
	/// <summary>
	/// Maps value linearly from fromLow..fromHigh onto toLow..toHigh, e.g. 75.Remap(0, 150, 0, 50)
	/// gives 25. Values outside the range map outside too.
	/// </summary>
	public static float Remap(this float value, float fromLow, float fromHigh, float toLow, float toHigh)
	{
		return toLow + (value - fromLow) * (toHigh - toLow) / (fromHigh - fromLow);
	}
}
