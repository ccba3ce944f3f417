using System;
using System.Collections.Generic;
using System.Linq;
using ASTRO.Operations.PacSpecialLogic;
using BL.Operations;
using BL.RadioDataHandler.Interface.DataContract;
using CommonUtility.DesignPattern;
using Pritatro.CommonCPS.Server.CommonDBConstants;

namespace BL.Constructor.Service
{
    public class ASTROMVOEntry : MVOEntry
    {
    }

    public interface IMVOHandler
    {
        bool ValidateModelNumberAndFlashcode(ASTROMVOEntry entry);
        bool ValidateFlashcode(ASTROMVOEntry entry, List<string> hOptions);
    }

    public static class MVOHandlerFactory
    {
        public static IMVOHandler Instance(PACType pacType)
        {
            if (pacType == PACType.ASTRO)
            {
                return ASTROMVOHandler.SingleInstance;
            }
            throw new NotSupportedException("No MVO handler for " + pacType);
        }
    }

    /// <summary>
    /// Decodes the flash code of an ASTRO entry and checks the options it buys.
    /// </summary>
    public class ASTROMVOHandler : Singleton<ASTROMVOHandler>, IMVOHandler
    {
        /// <summary>
        /// True when the entry's codeplug version has every option that the flash code buys.
        /// </summary>
        public bool ValidateModelNumberAndFlashcode(ASTROMVOEntry entry)
        {
            OptionsCollection optionsCollection = PacSpecialLogicImp.SingleInstance.GetASTROOptionsCollection(entry.ModelNumber, entry.FlashCode);
            return optionsCollection.OptionsList.All(option => option.Since <= entry.Version.Value);
        }

        /// <summary>
        /// As ValidateModelNumberAndFlashcode, and every option bought must be in hOptions.
        /// </summary>
        public bool ValidateFlashcode(ASTROMVOEntry entry, List<string> hOptions)
        {
            OptionsCollection optionsCollection = PacSpecialLogicImp.SingleInstance.GetASTROOptionsCollection(entry.ModelNumber, entry.FlashCode);
            return optionsCollection.OptionsList.All(option => option.Since <= entry.Version.Value && hOptions.Contains(option.OptionTag));
        }
    }
}
