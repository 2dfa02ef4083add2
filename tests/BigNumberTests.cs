using Xunit;

public class BigNumberTests
{
	static double Value(intGALBETIA4 v) { return v.num * System.Math.Pow(10, v.zeroKETA); }

	static void Near(double expected, intGALBETIA4 v)
	{
		Assert.True(System.Math.Abs(Value(v) - expected) <= System.Math.Abs(expected) * 1e-12, expected + " != " + Value(v));
	}

	[Fact]
	public void SetPluMinusKakeruFollowPlainDoubles()
	{
		var a = new intGALBETIA4();
		a.set(123456789012345678.0);
		Assert.Equal(3, a.zeroKETA);
		Near(123456789012345678.0, a);

		a.plu(9.5e17);
		Near(123456789012345678.0 + 9.5e17, a);

		var b = new intGALBETIA4();
		b.set(1.07e18);
		a.minus(b);
		// Digits below 10^zeroKETA are dropped, so the small remainder is exact only to them.
		Near(3456789012345678.0, a);
		Assert.Equal(1, a.zeroKETA);

		a.kakeru(1e40);
		Near(3456789012345678.0 * 1e40, a);
		Assert.True(a.num < 1e15);

		var c = new intGALBETIA4();
		c.set(2e60);
		c.plu(a);
		Near(2e60 + 3456789012345678.0 * 1e40, c);
		c.minus(c);
		Assert.Equal(0, c.num);
		Assert.Equal(0, c.zeroKETA);

		// An operand more than fifty powers of ten larger outweighs the value it is added to.
		c.set(2e70);
		a.set(5);
		a.plu(c);
		Near(2e70, a);
	}
}
