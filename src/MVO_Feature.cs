/*
 * Validates flash codes for a product type. Each method packs the model number, the flash code and
 * the codeplug version, parsed into a BLVersion, into an ASTROMVOEntry. It then asks the handler
 * that MVOHandlerFactory returns for the PAC type. Any exception, including one from parsing the
 * version, is rethrown as a common exception carrying an error code specific to that method.
 */
using System;
using System.Collections.Generic;
using Pritatro.CommonCPS.Server.EntityModel;
using Pritatro.Common.CustomException;
using CommonUtility.DesignPattern;
using BL.Constructor.Service;
using BL.Utility;
using Pritatro.CommonCPS.Server.CommonDBConstants;

namespace ASTRO.SpecialFeatures
{
    public class MVO_Feature : Singleton<MVO_Feature>, IMVO_Feature
    {
        public bool ValidateModelNumberAndFlashcode(PACType pacType, string flashcode, string modelNumber, string codeplugVersion)
        {
            try
            {
                ASTROMVOEntry @params = new ASTROMVOEntry() { ModelNumber = modelNumber, FlashCode = flashcode, Version = new BLVersion(codeplugVersion) };
                return MVOHandlerFactory.Instance(pacType).ValidateModelNumberAndFlashcode(@params);
            }
            catch (Exception ex)
            {
                throw ExceptionHelper.ConvertToCommonException(CommonErrorCode.ASTRO_COMMON_SP_Feature_VALIDATE_VALIDATEMODELNUMBERANDFLASHCODE_FAILED, ex);
            }
        }

        public bool ValidateFlashcode(PACType pacType, string flashcode, List<string> hOptions, string modelNumber, string codeplugVersion)
        {
            try
            {
                ASTROMVOEntry @params = new ASTROMVOEntry() { ModelNumber = modelNumber, FlashCode = flashcode, Version = new BLVersion(codeplugVersion) };
                // Unlike the model number check, this passes the hOptions list to the handler
                // alongside the entry.
                return MVOHandlerFactory.Instance(pacType).ValidateFlashcode(@params, hOptions);
            }
            catch (Exception ex)
            {
                throw ExceptionHelper.ConvertToCommonException(CommonErrorCode.ASTRO_COMMON_SP_Feature_VALIDATE_VALIDATEFLASHCODE_FAILED, ex);
            }
        }
    }
}
