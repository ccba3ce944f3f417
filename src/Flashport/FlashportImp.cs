/*
 * Carries out a flashport by rebuilding a radio document so that it matches a new flash code,
 * codeplug version and firmware package. Both public Flashport overloads first look up the options
 * collection and option field names for the model number and flash code, and both then meet in
 * EMRadioToBLDocumentForFlashport. The entity overload builds the full document from a
 * configuration first and turns the result back into a radio/codeplug pair, while the document
 * overload converts the document to a pair only to feed the MVO request. The MVO from the radio
 * data transporter is applied to the document, and afterwards identity, codeplug version and
 * device info fields are written on top of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pritatro.CommonCPS.Server.EntityModel;
using BL.Core.Interface;
using BL.Operations;
using BL.RadioDataOperation;
using BL.RadioDataHandler.Interface.DataContract;
using BL.Constructor.Interface;
using BL.Operations.Utility;
using ASTRO.RadioFeatures.Consts;
using BL.Operations.PacSpecialLogic.Service;
using ASTRO.Operations.PacSpecialLogic;
using CommonUtility.DesignPattern;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using System.Globalization;
using BL.Utility;

namespace ASTRO.SpecialFeatures.Flashport
{
    /// <summary>
    ///Flashport implementation based on DEM.
    /// </summary>
    class FlashPortImp : IFlashPort
    {
        /// <summary>
        /// The constructor is private, so SingleInstance is the only way to obtain an object.
        /// </summary>
        private FlashPortImp()
        {
        }
        private static IFlashPort _SingleInstance;
        public static IFlashPort SingleInstance
        {
            // Creates the instance on first access and returns that same instance on every later
            // call.
            get
            {
                if (_SingleInstance == null)
                {
                    _SingleInstance = new FlashPortImp();
                }
                return _SingleInstance;
            }
        }
        public KeyValuePair<Radio, Codeplug> Flashport(Radio toUpgradeRadio, Codeplug workingCodeplug, String newFlashCode, Configuration config, string codeplugVersion, Package firmware)
        {
            // The radio and its working codeplug are paired because that pair is both the input
            // for building the full document and the entity the MVO request is based on.
            KeyValuePair<Radio, Codeplug> result = new KeyValuePair<Radio, Codeplug>(toUpgradeRadio, workingCodeplug);
            IBLDocument BLDocument = RadioData_Operations.SingleInstance.GetFullFilledDocument(config, result);
            OptionsCollection optionsCollection = this.GetASTROOptionsCollection(toUpgradeRadio.ModelNumber, newFlashCode);
            Dictionary<string, string> OptionsFieldNames = this.GetOptionsFieldName(toUpgradeRadio.ModelNumber, newFlashCode);
            return this.FlashportRadio(BLDocument, result, optionsCollection, OptionsFieldNames, codeplugVersion, firmware);
        }

        /// <summary>
        ///This function will preform the flashport on current  Radio
        /// By using the EM.Radio can help to build instance of RadioDataTranport
        /// and make call rdtinstance.RetrieveMVOForFlashport to get get Mvo instance
        /// </summary>
        private KeyValuePair<Radio, Codeplug> FlashportRadio(IBLDocument fullDoc, KeyValuePair<Radio, Codeplug> selectEmRadio, OptionsCollection optionsCollection, Dictionary<string, string> OptionsFieldNames, string codeplugVersion, Package firmware)
        {
            String marketName = selectEmRadio.Key.ProductFamily.Value;
            IBLDocument resultDoc = this.EMRadioToBLDocumentForFlashport(fullDoc, selectEmRadio, optionsCollection, OptionsFieldNames, codeplugVersion, firmware);
            // The flashported document is converted back into a radio/codeplug pair, and that pair
            // is what the entity overload returns to its caller.
            return RadioData_Operations.SingleInstance.BLDocumentToEMRadio(resultDoc);
        }

        public IBLDocument Flashport(IBLDocument fullDoc, string modelNumber, string newFlashCode, string codeplugVersion, Package firmware)
        {
            OptionsCollection optionsCollection = this.GetASTROOptionsCollection(modelNumber, newFlashCode);
            Dictionary<string, string> OptionsFieldNames = this.GetOptionsFieldName(modelNumber, newFlashCode);
            return this.FlashportRadio(fullDoc, optionsCollection, OptionsFieldNames, codeplugVersion, firmware);
        }

        /// <summary>
        ///This function will preform the flashport by using fulldoc and string info
        /// by using RadioHandler call RetrieveMVOForFlashport to get Mvo instance
       /// by compare the Fullfilleddcument and Mvo get the matched BLDocument
        /// </summary>
        private IBLDocument FlashportRadio(IBLDocument fullDoc, OptionsCollection optionsCollection, Dictionary<string, string> OptionsFieldNames,string codeplugVersion, Package firmware)
        {
            // The document is converted to a radio/codeplug pair because RetrieveMVOForFlashport
            // works on the entity pair; the caller still gets a document back.
            KeyValuePair<Radio, Codeplug> selectEmRadio = RadioData_Operations.SingleInstance.BLDocumentToEMRadio(fullDoc);
            String marketName = selectEmRadio.Key.ProductFamily.Value;
            return this.EMRadioToBLDocumentForFlashport(fullDoc, selectEmRadio, optionsCollection, OptionsFieldNames, codeplugVersion, firmware);
        }

        /// <summary>
        /// Build the MVO base on EM radion, select EM radio
        /// </summary>
        private IBLDocument EMRadioToBLDocumentForFlashport(IBLDocument fullDoc, KeyValuePair<Radio, Codeplug> selectEmRadio, OptionsCollection optionsCollection, Dictionary<string, string> OptionsFieldNames, string codeplugVersion, Package firmware)
        {
            // Without an ASTROFirmware package the version stays "N/A". Otherwise the dots are
            // stripped, so "R12.00.00" becomes "R120000", and that string selects the PCI fields
            // below.
            string swVersion = "N/A";
            if (firmware is ASTROFirmware)
            {
                swVersion = ((ASTROFirmware)firmware).SoftwareVersion.Replace(".", "");
            }
            // The product line of the document selects the transporter implementation and, below,
            // the set of field names requested for the MVO.
            PACType productLine = fullDoc.ProductLine.Convert();
            IRadioDataTransporter rdt = RadioDataTransporter.CreateInstance(productLine);

            BLVersion blCodeplugVersion = new BLVersion(codeplugVersion);
            // No MVO entry is given, so fields are chosen by product line and codeplug version alone.
            List<string> requestedFieldIds = BLOperationInternalUtilitiy.GetFPSFieldsName(productLine, null, blCodeplugVersion);
            MVOArgs rdtArgs = rdt.RetrieveMVOForFlashport(selectEmRadio, requestedFieldIds, optionsCollection,codeplugVersion);
            // Each PCI field name comes paired with a boolean, chosen from the document, the MVO
            // entry and the stripped software version.
            List<KeyValuePair<string, bool>> PCIFieldNameValue = BLOperationInternalUtilitiy.GetPCIFieldsByFirmware(fullDoc, rdtArgs.MvoEntry, swVersion);
            // Runs before ApplyMVO so that the PCI values written into rdtArgs.Fields_OfOptions
            // are already in place when rdtArgs is applied.
            UpdateFPSField(PCIFieldNameValue, OptionsFieldNames, rdtArgs.Fields_OfOptions);
            // ApplyMVO runs first and the three Set calls run after it, so the identity, codeplug
            // version and device info values they write replace whatever the MVO put in those
            // fields.
            IBLDocument docSameAsWorkingCodeplug = MVOProvider.SingleInstance.ApplyMVO(fullDoc, rdtArgs, ActionTypes.FLASHPORT);

            docSameAsWorkingCodeplug = this.SetRadioIdentifyFields(docSameAsWorkingCodeplug, optionsCollection, codeplugVersion);
            docSameAsWorkingCodeplug = this.SetCodeplugVersionFields(docSameAsWorkingCodeplug, codeplugVersion);
            docSameAsWorkingCodeplug = this.SetDeviceInfoFields(docSameAsWorkingCodeplug, firmware);
            return docSameAsWorkingCodeplug;
        }

        /// <summary>
        /// Writes firmware-specific versions into the first DeviceInfo record. Packages other than
        /// ASTROFirmware leave the document untouched. Each version is written only when the
        /// package supplies a non-empty value, so an empty value keeps the version already in the
        /// document.
        /// </summary>
        private IBLDocument SetDeviceInfoFields(IBLDocument docResult, Package firmware)
        {
            //update device information according to firmware selected
            if (firmware is ASTROFirmware)
            {
                ASTROFirmware astroFirmware = firmware as ASTROFirmware;
                IRecord record = (docResult.CurRadio.GetChild("DeviceInfo") as IRecSet)[0];           
                if (!string.IsNullOrEmpty(astroFirmware.DspVersion))
                {
                    (record.GetField("RadInfoGeneralDSPVersion_A7892")).SetFieldValue(astroFirmware.DspVersion);
                }
                if (!string.IsNullOrEmpty(astroFirmware.MaceFlashVersion))
                {
                    (record.GetField("RadInfoGeneralUCMVersion_A9591")).SetFieldValue(astroFirmware.MaceFlashVersion);
                }
                if (!string.IsNullOrEmpty(astroFirmware.PsdtVersion))
                {
                    (record.GetField("RadInfoGeneralPSDTVersion_A8768")).SetFieldValue(astroFirmware.PsdtVersion);
                }

                IField field_OptBrdFirmwareVersion = record.GetField("RadInfoOptionExpansionBoardBoardFirmwareVersion_A37048");
                // The board type decides which host version goes into the option board firmware
                // field: "LTE" takes LTEOptBrdHwHostVersion, any other non-empty type takes
                // OptBrdHwHostVersion, and an empty type leaves the field as it is.
                string optionBoardType = record.GetField("RadInfoOptionExpansionBoardBoardType_A37049").GetFieldValue().ToString();
                if (!string.IsNullOrEmpty(optionBoardType))
                {
                    if (optionBoardType == "LTE" && !string.IsNullOrEmpty(astroFirmware.LTEOptBrdHwHostVersion))
                    {
                        field_OptBrdFirmwareVersion.SetFieldValue(astroFirmware.LTEOptBrdHwHostVersion);
                    }
                    else if (optionBoardType != "LTE" && !string.IsNullOrEmpty(astroFirmware.OptBrdHwHostVersion))
                    {
                        field_OptBrdFirmwareVersion.SetFieldValue(astroFirmware.OptBrdHwHostVersion);
                    }
                }
            }
            return docResult;
        }

        /// <summary>
        /// For each PCI pair whose name is already a key of FPSField, replaces that entry's value
        /// with the boolean as text, "True" or "False". Names not found in FPSField are ignored, no
        /// keys are added, and a null PCI list changes nothing.
        /// </summary>
        private void UpdateFPSField(List<KeyValuePair<string, bool>> PCIFieldNameValue, Dictionary<string, string> OptionsFieldNames, Dictionary<string, string> FPSField)
        {
            if (PCIFieldNameValue != null)
            {
                foreach (KeyValuePair<string, bool> pciField in PCIFieldNameValue)
                {
                    string firmwareName = pciField.Key;
                    if (FPSField.ContainsKey(firmwareName))
                    {
                        FPSField[firmwareName] = pciField.Value.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Stores the codeplug version string exactly as given, on the radio itself rather than on
        /// a child record.
        /// </summary>
        private IBLDocument SetCodeplugVersionFields(IBLDocument docResult, string codeplugVersion)
        {
            docResult.CurRadio.GetField("RadInfoGeneralCodeplugVersion_A7683").SetFieldValue(codeplugVersion);
            return docResult; 
        }

        /// <summary>
        /// Updates the first ExtendedFields record after a flashport. It sets the FPP flag, the
        /// flash counter, the last flash time stamp, the secure partition version and, when its
        /// option is present, the tactical tone set.
        /// </summary>
        private IBLDocument SetRadioIdentifyFields(IBLDocument docResult, OptionsCollection optionsCollection, string codeplugVersion)
        {
            IRecord record = (docResult.CurRadio.GetChild("ExtendedFields") as IRecSet)[0];


            // The flag is true when the options contain tag Q53 or G53 and false otherwise, so it
            // is rewritten on every flashport.
            bool q53 = optionsCollection.OptionsList.Where(item => item.OptionTag == "Q53").Count() > 0;
            bool g53 = optionsCollection.OptionsList.Where(item => item.OptionTag == "G53").Count() > 0;
            bool fppFlag = q53 || g53;
            IField field_FPPNonFEDVersion = record.GetField("RadInfoLabtoolFPPNonFEDVersion_A8143");
            if (fppFlag)
            {
                field_FPPNonFEDVersion.SetFieldValue(true);
            }
            else if (!fppFlag)
            {
                field_FPPNonFEDVersion.SetFieldValue(false);
            }

            IField field_FlashportNumberofTimesFlashed = record.GetField("RadInfoFLASHportNumberofTimesFlashed_A8581");
            // The stored count is parsed with the invariant culture and raised by one, so "3"
            // becomes 4. A value that is not an integer makes int.Parse throw a FormatException,
            // which propagates out of the flashport.
            int times = int.Parse(field_FlashportNumberofTimesFlashed.GetFieldValue().ToString(), CultureInfo.InvariantCulture);
            times++;
            field_FlashportNumberofTimesFlashed.SetFieldValue(times);


            IField field_LastFlashDateStampData= record.GetField("RadInfoLabtoolLastFLASHKeyDateStampData_A8388");
            DateTime dateTimeNow = DateTime.Now;
            // Drops the seconds from the local time. Converting to UTC ticks and then calling
            // ToLocalTime on the new unspecified-kind value turns it back into local time. The
            // invariant "G" pattern then formats it as MM/dd/yyyy HH:mm:ss, with the seconds at
            // 00.
            DateTime withoutSecondDate = new DateTime(dateTimeNow.Year, dateTimeNow.Month, dateTimeNow.Day, dateTimeNow.Hour, dateTimeNow.Minute,0);
            long ticks = withoutSecondDate.ToUniversalTime().Ticks;
            DateTime toUniversalTimeDateTime = new DateTime(ticks);
            DateTime toLocalTimeDateTime = toUniversalTimeDateTime.ToLocalTime(); //convert to local time
            string currentTime = toLocalTimeDateTime.ToString("G", CultureInfo.InvariantCulture);
            field_LastFlashDateStampData.SetFieldValue(currentTime);

            // The secure partition version receives the same codeplug version string that
            // SetCodeplugVersionFields writes to the radio.
            record.GetField("RadInfoLabtoolSecurePartitionVersionNumber_A9076").SetFieldValue(codeplugVersion);
            //set the TacticalTone status
            bool tacticalToneFlag = optionsCollection.OptionsList.Where(item => item.OptionTag == "G857").Count() > 0;
            // The emergency alert tone set is changed only when option G857 is present; without it
            // the existing value stays.
            if (tacticalToneFlag)
            {
                record.GetField("RadWideEmergencyRxTxAlertToneSet_A41508").SetFieldValue(RadWideEmergencyRxTxAlertToneSet_A41508_Lov.ID_TACTICALTONESET.Key);
            }
            return docResult; 
        }
  
        public OptionsCollection GetASTROOptionsCollection(String modelNumber, String flashCode)
        {
            // The ASTRO special logic returned by the factory is cast with as to
            // PacSpecialLogicImp, so the factory must return that type for the call to go through.
            var packSpecialLogic = PacSpecialLogicFactory.GetPacSpecialLogic(ProductFamily.ASTRO.Convert());
            return (packSpecialLogic as PacSpecialLogicImp).GetASTROOptionsCollection(modelNumber, flashCode);
        }

        /// <summary>
        /// The result is supplied by MVOProvider for this model number and flash code, and is
        /// passed down with the options collection into FlashportRadio.
        /// </summary>
        private Dictionary<string, string> GetOptionsFieldName(String modelNumber, String flashCode)
        {
            return MVOProvider.SingleInstance.GetOptionsFieldName(modelNumber, flashCode);
        }
    }
}
