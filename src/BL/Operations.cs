using System;
using System.Collections.Generic;
using System.Linq;
using ASTRO.Operations.PacSpecialLogic;
using BL.Core.Interface;
using BL.Operations.PacSpecialLogic.Service;
using BL.RadioDataHandler.Interface.DataContract;
using BL.Utility;
using CommonUtility.DesignPattern;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.CommonUtility;

namespace BL.Operations
{
    public class OptionsCollection
    {
        public List<Option> OptionsList { get; set; } = new List<Option>();
    }

    public enum ActionTypes
    {
        FLASHPORT
    }

    public class MVOProvider : Singleton<MVOProvider>
    {
        /// <summary>
        /// Writes each field of the MVO onto the document's radio record.
        /// </summary>
        public IBLDocument ApplyMVO(IBLDocument doc, MVOArgs args, ActionTypes actionType)
        {
            foreach (KeyValuePair<string, string> field in args.Fields_OfOptions)
            {
                doc.CurRadio.GetField(field.Key).SetFieldValue(field.Value);
            }
            return doc;
        }

        /// <summary>
        /// Option tag to FPS field name, for each option that the flash code buys.
        /// </summary>
        public Dictionary<string, string> GetOptionsFieldName(string modelNumber, string flashCode)
        {
            OptionsCollection optionsCollection = PacSpecialLogicImp.SingleInstance.GetASTROOptionsCollection(modelNumber, flashCode);
            return optionsCollection.OptionsList.ToDictionary(option => option.OptionTag, option => option.FieldName);
        }
    }
}

namespace BL.Operations.Utility
{
    public static class BLOperationInternalUtilitiy
    {
        /// <summary>
        /// Firmware fields, each with the lowest software version (dots removed) that has it.
        /// </summary>
        private static readonly Dictionary<string, int> FirmwareFields = new Dictionary<string, int>() { { "FPSFirmwareTDMA", 7100 } };

        /// <summary>
        /// For ASTRO, the FPS field of every option that the codeplug version has, then the
        /// firmware fields; another product line has none.
        /// </summary>
        public static List<string> GetFPSFieldsName(PACType productLine, MVOEntry mvoEntry, BLVersion version)
        {
            List<string> fieldNames = new List<string>();
            if (productLine == PACType.ASTRO)
            {
                fieldNames.AddRange(PacSpecialLogicImp.SingleInstance.Options.Where(option => option.Since <= version.Value).Select(option => option.FieldName));
                fieldNames.AddRange(FirmwareFields.Keys);
            }
            return fieldNames;
        }

        /// <summary>
        /// Null without a software version ("N/A"); else each firmware field, true when the
        /// software version reaches its lowest version.
        /// </summary>
        public static List<KeyValuePair<string, bool>> GetPCIFieldsByFirmware(IBLDocument doc, MVOEntry mvoEntry, string swVersion)
        {
            if (swVersion == "N/A")
            {
                return null;
            }
            int version = int.Parse(swVersion);
            return FirmwareFields.Select(field => new KeyValuePair<string, bool>(field.Key, version >= field.Value)).ToList();
        }
    }
}

namespace BL.Operations.PacSpecialLogic.Service
{
    public interface IPacSpecialLogic
    {
    }

    public static class PacSpecialLogicFactory
    {
        public static IPacSpecialLogic GetPacSpecialLogic(PACType pacType)
        {
            if (pacType == PACType.ASTRO)
            {
                return PacSpecialLogicImp.SingleInstance;
            }
            throw new NotSupportedException("No special logic for " + pacType);
        }
    }
}
