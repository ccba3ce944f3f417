using System;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;

namespace BL.Utility
{
    /// <summary>
    /// A codeplug version; a string that is not a version throws.
    /// </summary>
    public class BLVersion
    {
        public BLVersion(string version)
        {
            this.Value = new Version(version);
        }

        public Version Value { get; }
    }

    public static class ProductFamilyExtension
    {
        /// <summary>
        /// The PAC type of the same name as the product family's value.
        /// </summary>
        public static PACType Convert(this ProductFamily productFamily)
        {
            return (PACType)Enum.Parse(typeof(PACType), productFamily.Value);
        }
    }
}
