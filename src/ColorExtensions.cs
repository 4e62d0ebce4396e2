using UnityEngine;

public static class ColorExtensions
{
	/// <summary>
	/// The colour as "RRGGBB", each channel clamped to 0..1 and rounded to a byte, e.g. red gives
	/// "FF0000".
	/// </summary>
	public static string ToHexStringRGB(this Color color)
	{
		return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
	}

	static int ToByte(float channel)
	{
		return (int)Mathf.Round(Mathf.Clamp01(channel) * 255f);
	}
}
