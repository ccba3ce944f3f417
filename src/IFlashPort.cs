/*
 * Contract for moving a radio's codeplug to a new flash code, codeplug version and firmware
 * package, plus an options lookup by model number and flash code.
 */
namespace ASTRO.SpecialFeatures
{
    using BL.Operations;
    using Pritatro.CommonCPS.Server.EntityModel;
    using System.Collections.Generic;
using Pritatro.CommonCPS.Server.CommonUtility;

    public interface IFlashPort
    {
        KeyValuePair<Radio, Codeplug> Flashport(Radio toUpgradeRadio, Codeplug workingCodeplug, string newFlashCode, Configuration config, string codeplugVersion, Package firmware);
        
        /// <summary>
        /// Overload that works on a whole document identified by model number.
        /// </summary>
        BL.Core.Interface.IBLDocument Flashport(BL.Core.Interface.IBLDocument fullDoc, string modelNumber, string newFlashCode, string codeplugVersion, Package firmware);

       OptionsCollection GetASTROOptionsCollection(string modelNumber, string flashCode);
    }
}
