/*
 * Checks that values pushed with COut pop back unchanged and in order through CIn, and that CIn
 * throws EndOfStreamException when a string's length runs past the bytes left.
 */
using System.IO;
using Xunit;

public class NetFramingTests
{
	[Fact]
	public void ValuesPushedWithCOutPopBackWithCIn()
	{
		var kOut = new COut();
		kOut.Push((byte)7).Push((short)-2).Push(123456789).Push(-5L).Push(3.5f).Push(2.25).Push(true);
		// AddChars with a count of 3 keeps only the first three characters, so they read back as
		// "골 o".
		kOut.AddString("골 ok").AddChars(3, "골 ok".ToCharArray());
		Assert.True(kOut.IsValid());

		var kIn = new CIn(kOut.ToArray());
		kIn.Pop(out byte by).Pop(out short sh).Pop(out int i).Pop(out long l).Pop(out float f).Pop(out double d).Pop(out bool b).Pop(out string s).Pop(out string chars);
		Assert.Equal((7, -2, 123456789, -5L, 3.5f, 2.25, true, "골 ok", "골 o"), (by, sh, i, l, f, d, b, s, chars));
	}

	[Fact]
	public void CInRefusesALengthPastTheEnd()
	{
		var kOut = new COut();
		// The 100 pops back as a string length, but only the four bytes of the 1 follow.
		kOut.Push(100).Push(1);
		var kIn = new CIn(kOut.ToArray());
		Assert.Throws<EndOfStreamException>(() => kIn.Pop(out string s));
	}
}
