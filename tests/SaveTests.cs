/*
 * Checks ES2Load's reads against files written under a fresh persistentDataPath: a positive length
 * pads with zeros or truncates, zero returns the stored length, and a missing key gives zeros or
 * null.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
	[Fact]
	public void ES2LoadArraysArePaddedTruncatedAndReadBackFromFiles()
	{
		// A new folder on every run, so keys left by an earlier run cannot be read.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "es2-test-" + System.Guid.NewGuid());
		ES2Load.Save(new[] { 1, 2, 3 }, "ints");
		ES2Load.Save(new[] { 1.5, 1e300 }, "doubles");
		ES2Load.Save(7, "one");

		Assert.Equal(new[] { 1, 2, 3, 0, 0 }, ES2Load.LoadIntArray(5, "ints"));
		Assert.Equal(new[] { 1, 2 }, ES2Load.LoadIntArray(2, "ints"));
		Assert.Equal(new[] { 1, 2, 3 }, ES2Load.LoadIntArray(0, "ints"));
		Assert.Equal(new[] { 1.5, 1e300, 0 }, ES2Load.LoadDoubleArray(3, "doubles"));
		Assert.Equal(7, ES2Load.LoadInt(0, "one"));

		// A missing key gives the default.
		Assert.Equal(new[] { 0, 0, 0 }, ES2Load.LoadIntArray(3, "missing"));
		Assert.Null(ES2Load.LoadIntArray(0, "missing"));
		Assert.Equal(4.5, ES2Load.LoadDouble(4.5, "missing"));

		ES2Load.Delete("ints");
		Assert.Equal(new[] { 0, 0 }, ES2Load.LoadIntArray(2, "ints"));
	}
}
