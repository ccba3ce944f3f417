using System.Collections.Generic;

namespace Pritatro.CommonCPS.Server.EntityModel
{
    public class ProductFamily
    {
        public static readonly ProductFamily ASTRO = new ProductFamily() { Value = "ASTRO" };

        public string Value { get; set; }
    }

    public class Radio
    {
        public string ModelNumber { get; set; }
        public ProductFamily ProductFamily { get; set; }
    }

    /// <summary>
    /// The radio's own values. A name "Child.Field" is a field of record [0] of the child record
    /// set Child; any other name is a field of the radio record.
    /// </summary>
    public class Codeplug
    {
        public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Every field that a radio's document holds, named as in Codeplug, with its default.
    /// </summary>
    public class Configuration
    {
        public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>();
    }

    public class Package
    {
    }

    public class ASTROFirmware : Package
    {
        public string SoftwareVersion { get; set; }
        public string DspVersion { get; set; }
        public string MaceFlashVersion { get; set; }
        public string PsdtVersion { get; set; }
        public string LTEOptBrdHwHostVersion { get; set; }
        public string OptBrdHwHostVersion { get; set; }
    }
}
