/*
 * Contract for checking a flash code, alone or with a model number, against a PAC type and
 * codeplug version.
 */
namespace ASTRO.SpecialFeatures
{
    using Pritatro.CommonCPS.Server.CommonError;
    using Pritatro.CommonCPS.Server.EntityModel;
    using System;
    using System.Collections.Generic;

    public interface IMVO_Feature
    {
        bool ValidateModelNumberAndFlashcode(Pritatro.CommonCPS.Server.CommonDBConstants.PACType pacType, string flashcode, string modelNumber, string codeplugVersion);
        
        /// <summary>
        /// Variant that also receives a list of option strings.
        /// </summary>
        bool ValidateFlashcode(Pritatro.CommonCPS.Server.CommonDBConstants.PACType pacType, string flashcode, List<String> hOptions, string modelNumber, string codeplugVersion);
    }
}
