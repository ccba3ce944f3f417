/*
 * Exposes the ASTRO flashport and flash code validation operations through one shared object. The
 * flashport calls and the options collection lookup are handed to the FlashPortImp instance, and
 * both validation calls go to the MVO_Feature singleton, each with its arguments unchanged. No
 * state is kept here besides the instance itself, so the results and errors are exactly those of
 * the two delegates.
 */
using System;
using System.Collections.Generic;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.EntityModel;
using ASTRO.SpecialFeatures.Flashport;
using CommonUtility.DesignPattern;
using BL.Constructor.Service;
using BL.Utility;
using BL.RadioDataOperation;
using BL.Operations;
using Pritatro.CommonCPS.Server.CommonDBConstants;

namespace ASTRO.SpecialFeatures
{
    public class ASTROSpecialFeatures : IFlashPort, IMVO_Feature
    {
        private  static ASTROSpecialFeatures _Instance;
        /// <summary>
        /// The instance is created on first access and the same object is returned to every later
        /// caller.
        /// </summary>
        public static ASTROSpecialFeatures Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new  ASTROSpecialFeatures();
                }

                return _Instance;
            }
        }

        public KeyValuePair<Radio, Codeplug> Flashport(Radio toUpgradeRadio, Codeplug workingCodeplug, String newFlashCode, Configuration config, string codeplugVersion, Package firmware)
        {
            return FlashPortImp.SingleInstance.Flashport(toUpgradeRadio, workingCodeplug, newFlashCode, config, codeplugVersion, firmware);
        }

        /// <summary>
        /// Document form of the flashport: it takes and returns an IBLDocument instead of a
        /// radio/codeplug pair, and the caller supplies the model number that the entity form reads
        /// from the radio.
        /// </summary>
        public IBLDocument Flashport(IBLDocument doc, string modelNumber, string newFlashCode, string codeplugVersion, Package firmware)
        {
            return FlashPortImp.SingleInstance.Flashport(doc, modelNumber, newFlashCode, codeplugVersion, firmware);
        }

        public OptionsCollection GetASTROOptionsCollection(String modelNumber, String flashCode)
        {
            return FlashPortImp.SingleInstance.GetASTROOptionsCollection(modelNumber, flashCode);
        }

        public bool ValidateModelNumberAndFlashcode(PACType pacType, string flashcode, string modelNumber, string codeplugVersion)
        {
            // Errors raised during validation reach the caller as common exceptions with a
            // method-specific error code, because MVO_Feature converts them before rethrowing.
            return Singleton<MVO_Feature>.SingleInstance.ValidateModelNumberAndFlashcode(pacType, flashcode, modelNumber, codeplugVersion);
        }

        public bool ValidateFlashcode(PACType pacType, string flashcode, List<string> hOptions, string modelNumber, string codeplugVersion)
        {
            return Singleton<MVO_Feature>.SingleInstance.ValidateFlashcode(pacType, flashcode, hOptions, modelNumber, codeplugVersion);
        }
    }
}
