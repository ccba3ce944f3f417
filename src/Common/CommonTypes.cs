using System;

namespace Pritatro.CommonCPS.Server.CommonDBConstants
{
    public enum PACType
    {
        ASTRO,
        STARADIO
    }
}

namespace Pritatro.CommonCPS.Server.CommonUtility
{
    /// <summary>
    /// One option that a flash code can buy: its tag, its FPS field and the first codeplug
    /// version that has it.
    /// </summary>
    public class Option
    {
        public string OptionTag { get; set; }
        public string FieldName { get; set; }
        public Version Since { get; set; }
    }
}

namespace Pritatro.CommonCPS.Server.CommonError
{
    using Pritatro.Common.CustomException;

    /// <summary>
    /// An exception that carries a common error code; its message is the code's name.
    /// </summary>
    public class CommonException : Exception
    {
        public CommonException(CommonErrorCode errorCode, Exception innerException) : base(errorCode.ToString(), innerException)
        {
            this.ErrorCode = errorCode;
        }

        public CommonErrorCode ErrorCode { get; }
    }
}

namespace Pritatro.Common.CustomException
{
    using Pritatro.CommonCPS.Server.CommonError;

    public enum CommonErrorCode
    {
        ASTRO_COMMON_SP_Feature_VALIDATE_VALIDATEMODELNUMBERANDFLASHCODE_FAILED,
        ASTRO_COMMON_SP_Feature_VALIDATE_VALIDATEFLASHCODE_FAILED
    }

    public static class ExceptionHelper
    {
        /// <summary>
        /// Wraps ex in a CommonException with the given code.
        /// </summary>
        public static CommonException ConvertToCommonException(CommonErrorCode errorCode, Exception ex)
        {
            return new CommonException(errorCode, ex);
        }
    }
}
