/*
 * Checks the flash code decoding: which options a hex code buys and in what order, and how a bad
 * model number or flash code fails.
 */
using System;
using System.Linq;
using ASTRO.SpecialFeatures;
using Xunit;

namespace ASTRO.SpecialFeatures.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void FlashCodeBuysItsOptionsInTableOrder()
        {
            var options = ASTROSpecialFeatures.Instance.GetASTROOptionsCollection("H12ABC345DEF", "0-D").OptionsList;

            // "0-D" is 0xD, binary 1101, which sets bits 0, 2 and 3: Q53, Q806 and G857.
            Assert.Equal(new[] { "Q53", "Q806", "G857" }, options.Select(option => option.OptionTag));
        }

        [Theory]
        [InlineData("H12abc345DEF", "1", typeof(ArgumentException))]
        [InlineData("H12ABC345DE", "1", typeof(ArgumentException))]
        [InlineData("H12ABC345DEF", "1-0", typeof(ArgumentException))]
        [InlineData("H12ABC345DEF", "zz", typeof(FormatException))]
        public void BadModelNumberOrFlashCodeThrows(string modelNumber, string flashCode, Type expected)
        {
            Assert.Throws(expected, () => ASTROSpecialFeatures.Instance.GetASTROOptionsCollection(modelNumber, flashCode));
        }
    }
}
