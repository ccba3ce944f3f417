/*
 * Runs the flash port and option checks once on a made-up ASTRO radio and prints the results to
 * the console. A Configuration supplies every field with its default, and a Codeplug overrides two
 * of them. The first Flashport works on the radio and codeplug pair. Its result is turned into a
 * document with GetFullFilledDocument and flashed again with the document overload.
 * BLDocumentToEMRadio then turns it back into a codeplug so it can be printed. The last lines
 * decode a flash code and run both validations against codeplug versions 1.0 and 2.0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASTRO.SpecialFeatures;
using BL.Core.Interface;
using BL.RadioDataOperation;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;

namespace ASTRO.SpecialFeatures.Example
{
    /// <summary>
    /// One short run of the five jobs on a radio, codeplug and configuration made here.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// H followed by eleven capital letters or digits, so it passes the model number pattern
        /// that every flash code decode checks first.
        /// </summary>
        private const string ModelNumber = "H12ABC345DEF";

        public static void Main()
        {
            ASTROSpecialFeatures features = ASTROSpecialFeatures.Instance;
            Configuration config = new Configuration();
            // These are the four option fields plus the firmware field, all starting at "False",
            // so a run only shows "True" where it writes one.
            foreach (string name in new[] { "FPSOptionQ53", "FPSOptionG53", "FPSOptionQ806", "FPSOptionG857", "FPSFirmwareTDMA" })
            {
                config.Fields[name] = "False";
            }
            config.Fields["RadInfoGeneralCodeplugVersion_A7683"] = "1.0";
            foreach (string name in new[] { "RadInfoGeneralDSPVersion_A7892", "RadInfoGeneralUCMVersion_A9591", "RadInfoGeneralPSDTVersion_A8768", "RadInfoOptionExpansionBoardBoardFirmwareVersion_A37048", "RadInfoOptionExpansionBoardBoardType_A37049" })
            {
                config.Fields["DeviceInfo." + name] = "";
            }
            foreach (string name in new[] { "RadInfoLabtoolFPPNonFEDVersion_A8143", "RadInfoLabtoolLastFLASHKeyDateStampData_A8388", "RadInfoLabtoolSecurePartitionVersionNumber_A9076", "RadWideEmergencyRxTxAlertToneSet_A41508" })
            {
                config.Fields["ExtendedFields." + name] = "";
            }
            // The codeplug below sets this count to 2, and a codeplug value replaces the
            // configuration default when the document is built.
            config.Fields["ExtendedFields.RadInfoFLASHportNumberofTimesFlashed_A8581"] = "0";

            Radio radio = new Radio() { ModelNumber = ModelNumber, ProductFamily = ProductFamily.ASTRO };
            Codeplug codeplug = new Codeplug();
            codeplug.Fields["DeviceInfo.RadInfoOptionExpansionBoardBoardType_A37049"] = "LTE";
            codeplug.Fields["ExtendedFields.RadInfoFLASHportNumberofTimesFlashed_A8581"] = "2";
            ASTROFirmware firmware = new ASTROFirmware() { SoftwareVersion = "7.10.2", DspVersion = "D01.02", MaceFlashVersion = "U03.04", PsdtVersion = "P05.06", LTEOptBrdHwHostVersion = "L07.08", OptBrdHwHostVersion = "B09.10" };

            Console.WriteLine("Flashport of the radio and codeplug to flash code 0-9, codeplug 2.0, software 7.10.2:");
            // "0-9" reads as hex 0x9, binary 1001, which sets bits 0 and 3 and so buys Q53 and
            // G857. G857 needs codeplug 2.0, which is given here.
            KeyValuePair<Radio, Codeplug> upgraded = features.Flashport(radio, codeplug, "0-9", config, "2.0", firmware);
            Print(upgraded.Value);

            Console.WriteLine("Flashport of that document to flash code 6, codeplug 1.0, no ASTRO firmware:");
            // The upgraded codeplug's values override the configuration defaults, so the second
            // flash starts from the first one's result.
            IBLDocument doc = RadioData_Operations.SingleInstance.GetFullFilledDocument(config, upgraded);
            // "6" is 0x6, binary 0110, which buys G53 and Q806. On codeplug 1.0 only options since
            // 1.0 and the firmware field are requested, so G857 is not rewritten. Going by the
            // document test, it keeps its value from the first run.
            doc = features.Flashport(doc, ModelNumber, "6", "1.0", new Package());
            Print(RadioData_Operations.SingleInstance.BLDocumentToEMRadio(doc).Value);

            // 0xF sets all four bits, so every option in the table is listed.
            Console.WriteLine("Options of flash code 0-F: " + string.Join(", ", features.GetASTROOptionsCollection(ModelNumber, "0-F").OptionsList.Select(option => option.OptionTag)));
            // This prints False: flash code 9 buys G857, which first appears in codeplug 2.0.
            Console.WriteLine("Model number and flash code 9 on codeplug 1.0: " + features.ValidateModelNumberAndFlashcode(PACType.ASTRO, "9", ModelNumber, "1.0"));
            Console.WriteLine("Model number and flash code 9 on codeplug 2.0: " + features.ValidateModelNumberAndFlashcode(PACType.ASTRO, "9", ModelNumber, "2.0"));
            Console.WriteLine("Flash code 9 against Q53, G857: " + features.ValidateFlashcode(PACType.ASTRO, "9", new List<string>() { "Q53", "G857" }, ModelNumber, "2.0"));
            // This prints False because G857 is bought but is not in the list.
            Console.WriteLine("Flash code 9 against Q53: " + features.ValidateFlashcode(PACType.ASTRO, "9", new List<string>() { "Q53" }, ModelNumber, "2.0"));
        }

        /// <summary>
        /// Ordinal key order keeps the printout the same in every culture.
        /// </summary>
        private static void Print(Codeplug codeplug)
        {
            foreach (KeyValuePair<string, string> field in codeplug.Fields.OrderBy(field => field.Key, StringComparer.Ordinal))
            {
                Console.WriteLine("  " + field.Key + " = " + field.Value);
            }
        }
    }
}
