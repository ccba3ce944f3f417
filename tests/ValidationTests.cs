/*
 * Checks both flash code validations through ASTROSpecialFeatures. It confirms that a bought
 * option must exist in the codeplug version and, for ValidateFlashcode, must also be in the given
 * list. It also expects any failure inside either validation to come back as a CommonException
 * carrying that validation's error code.
 */
using System.Collections.Generic;
using ASTRO.SpecialFeatures;
using Pritatro.Common.CustomException;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.CommonError;
using Xunit;

namespace ASTRO.SpecialFeatures.Tests
{
    public class ValidationTests
    {
        private const string ModelNumber = "H12ABC345DEF";

        [Fact]
        public void ModelNumberAndFlashcodeNeedACodeplugVersionWithEveryOption()
        {
            Assert.True(ASTROSpecialFeatures.Instance.ValidateModelNumberAndFlashcode(PACType.ASTRO, "9", ModelNumber, "2.0"));
            // Flash code 9 buys G857, which needs codeplug 2.0, so 1.0 fails.
            Assert.False(ASTROSpecialFeatures.Instance.ValidateModelNumberAndFlashcode(PACType.ASTRO, "9", ModelNumber, "1.0"));
        }

        [Fact]
        public void FlashcodeNeedsEveryOptionInTheList()
        {
            Assert.True(ASTROSpecialFeatures.Instance.ValidateFlashcode(PACType.ASTRO, "9", new List<string>() { "G857", "Q53" }, ModelNumber, "2.0"));
            // Q53 alone does not cover G857, which flash code 9 also buys.
            Assert.False(ASTROSpecialFeatures.Instance.ValidateFlashcode(PACType.ASTRO, "9", new List<string>() { "Q53" }, ModelNumber, "2.0"));
        }

        [Theory]
        [InlineData("", "2.0")]
        [InlineData(ModelNumber, "two")]
        public void BadInputComesBackAsCommonException(string modelNumber, string codeplugVersion)
        {
            CommonException ex = Assert.Throws<CommonException>(() => ASTROSpecialFeatures.Instance.ValidateModelNumberAndFlashcode(PACType.ASTRO, "1", modelNumber, codeplugVersion));
            Assert.Equal(CommonErrorCode.ASTRO_COMMON_SP_Feature_VALIDATE_VALIDATEMODELNUMBERANDFLASHCODE_FAILED, ex.ErrorCode);
        }

        [Fact]
        public void PacTypeWithoutHandlerComesBackAsCommonException()
        {
            // MVOHandlerFactory has no handler for STARADIO. The test expects that failure to be
            // wrapped with the flash code error code.
            CommonException ex = Assert.Throws<CommonException>(() => ASTROSpecialFeatures.Instance.ValidateFlashcode(PACType.STARADIO, "1", new List<string>() { "Q53" }, ModelNumber, "2.0"));
            Assert.Equal(CommonErrorCode.ASTRO_COMMON_SP_Feature_VALIDATE_VALIDATEFLASHCODE_FAILED, ex.ErrorCode);
        }
    }
}
