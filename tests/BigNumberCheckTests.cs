/*
 * Presses the big-number check's start and parses its result text, comparing the plain double on
 * the line headed 0 with the lines headed 1 and 2.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BigNumberCheckTests
{
	/// <summary>
	/// Returns the number after the first line starting with head, parsed invariantly; First throws
	/// if none matches.
	/// </summary>
	static double Line(string text, string head)
	{
		string line = text.Split('\n').First(l => l.StartsWith(head));
		return double.Parse(line.Substring(head.Length).Trim(), CultureInfo.InvariantCulture);
	}

	[Fact]
	public void TheCheckRunsToItsEndAndTheBigNumbersAgreeWithDoubles()
	{
		Host h = Play.Start();
		h.Do("press TESTintGALBETIA.gameStart");
		string text = L.sde.text;
		Assert.Contains("a2:", text);
		double plain = Line(text, "0 "), big = Line(text, "1 "), big2 = Line(text, "2 ");
		// Relative tolerance: one part in a billion of the plain value.
		Assert.True(System.Math.Abs(big - plain) <= System.Math.Abs(plain) * 1e-9, text);
		Assert.Equal(big, big2);
		// The step traces go to the log.
		Assert.Contains(h.Log, l => l.Contains("+") && l.Contains("="));
	}
}
