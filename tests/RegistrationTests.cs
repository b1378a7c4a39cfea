using Rpn;
using Xunit;

namespace BelvoNia.Tests
{
	public class RegistrationTests
	{
		[Fact]
		public void AWrongOrMissingCodeLeavesTheCopyUnregistered()
		{
			Assert.False(Global.ValidateCode("000", "Pat O'Brien"));
			Assert.False(Global.ValidateCode("12345", "Pat O'Brien"));
			Assert.False(Global.ValidateCode("00000", ""));
		}

		[Fact]
		public void GenCodeEvaluatesItsFormulaOverEachCharacterOfTheName()
		{
			Assert.Equal("00066", DynaReg.GenCode("AB", "c"));
			Assert.Equal("00131", DynaReg.GenCode("AB", "key c +"));
			// A name of more than ten characters counts by its first and last five.
			Assert.Equal("00009", DynaReg.GenCode("abcdefghijkl", "i"));
			Assert.Equal("0", DynaReg.GenCode("AB", "c x +"));
		}
	}
}
