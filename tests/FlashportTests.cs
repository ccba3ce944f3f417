/*
 * Checks what both Flashport overloads write into a codeplug, using the field values the tests
 * expect. Each test gets a fresh configuration where every field starts as "old", so a kept value
 * can be told apart from a written one. The codeplug starts with a flash count of 2. Some tests
 * also pass an ASTROFirmware package and others pass a plain Package, so the firmware-driven
 * fields can be compared.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ASTRO.SpecialFeatures;
using BL.Core.Interface;
using BL.RadioDataOperation;
using Pritatro.CommonCPS.Server.EntityModel;
using Xunit;

namespace ASTRO.SpecialFeatures.Tests
{
    public class FlashportTests
    {
        private const string ModelNumber = "H12ABC345DEF";
        private readonly Radio radio = new Radio() { ModelNumber = ModelNumber, ProductFamily = ProductFamily.ASTRO };
        private readonly Configuration config = new Configuration();
        private readonly Codeplug codeplug = new Codeplug();

        public FlashportTests()
        {
            // "old" is never a value that a flash port writes, so an assert on "old" proves the
            // field was left alone.
            foreach (string name in new[] { "FPSOptionQ53", "FPSOptionG53", "FPSOptionQ806", "FPSOptionG857", "FPSFirmwareTDMA", "RadInfoGeneralCodeplugVersion_A7683",
                "DeviceInfo.RadInfoGeneralDSPVersion_A7892", "DeviceInfo.RadInfoGeneralUCMVersion_A9591", "DeviceInfo.RadInfoGeneralPSDTVersion_A8768",
                "DeviceInfo.RadInfoOptionExpansionBoardBoardFirmwareVersion_A37048", "DeviceInfo.RadInfoOptionExpansionBoardBoardType_A37049",
                "ExtendedFields.RadInfoLabtoolFPPNonFEDVersion_A8143", "ExtendedFields.RadInfoLabtoolLastFLASHKeyDateStampData_A8388",
                "ExtendedFields.RadInfoLabtoolSecurePartitionVersionNumber_A9076", "ExtendedFields.RadWideEmergencyRxTxAlertToneSet_A41508" })
            {
                this.config.Fields[name] = "old";
            }
            this.config.Fields["ExtendedFields.RadInfoFLASHportNumberofTimesFlashed_A8581"] = "0";
            // The codeplug's 2 overrides the configuration's 0, so the tests expect a count of 3
            // after one flash.
            this.codeplug.Fields["ExtendedFields.RadInfoFLASHportNumberofTimesFlashed_A8581"] = "2";
        }

        [Fact]
        public void PairFlashportWritesOptionsCountStampAndLteFirmware()
        {
            this.codeplug.Fields["DeviceInfo.RadInfoOptionExpansionBoardBoardType_A37049"] = "LTE";
            // MaceFlashVersion is empty, and the test expects the UCM field to stay "old" for it.
            // Software 7.10.0 is at the 7100 threshold for the TDMA field.
            ASTROFirmware firmware = new ASTROFirmware() { SoftwareVersion = "7.10.0", DspVersion = "D1", MaceFlashVersion = "", PsdtVersion = "P1", LTEOptBrdHwHostVersion = "L1", OptBrdHwHostVersion = "B1" };
            // This is the start of the current minute minus one second, so a stamp whose seconds
            // are cut to zero still falls inside the range.
            DateTime before = DateTime.Now.AddSeconds(-DateTime.Now.Second - 1);

            Dictionary<string, string> fields = ASTROSpecialFeatures.Instance.Flashport(this.radio, this.codeplug, "0-9", this.config, "2.0", firmware).Value.Fields;

            // "0-9" is 0x9, binary 1001, which buys Q53 and G857. TDMA is expected to be "True"
            // from the 7.10.0 software.
            Assert.Equal(("True", "False", "False", "True", "True"), (fields["FPSOptionQ53"], fields["FPSOptionG53"], fields["FPSOptionQ806"], fields["FPSOptionG857"], fields["FPSFirmwareTDMA"]));
            Assert.Equal("3", fields["ExtendedFields.RadInfoFLASHportNumberofTimesFlashed_A8581"]);
            Assert.Equal("2.0", fields["RadInfoGeneralCodeplugVersion_A7683"]);
            Assert.Equal("2.0", fields["ExtendedFields.RadInfoLabtoolSecurePartitionVersionNumber_A9076"]);
            DateTime stamp = DateTime.Parse(fields["ExtendedFields.RadInfoLabtoolLastFLASHKeyDateStampData_A8388"], CultureInfo.InvariantCulture);
            Assert.InRange(stamp, before, DateTime.Now);
            // The stamp is expected to be written without seconds.
            Assert.Equal(0, stamp.Second);
            Assert.Equal("True", fields["ExtendedFields.RadInfoLabtoolFPPNonFEDVersion_A8143"]);
            Assert.Equal("TACTICALTONESET", fields["ExtendedFields.RadWideEmergencyRxTxAlertToneSet_A41508"]);
            // With the board type set to LTE, the board firmware field is expected to take the LTE
            // board version, L1.
            Assert.Equal(("D1", "old", "P1", "L1"), (fields["DeviceInfo.RadInfoGeneralDSPVersion_A7892"], fields["DeviceInfo.RadInfoGeneralUCMVersion_A9591"], fields["DeviceInfo.RadInfoGeneralPSDTVersion_A8768"], fields["DeviceInfo.RadInfoOptionExpansionBoardBoardFirmwareVersion_A37048"]));
        }

        [Fact]
        public void PairFlashportWithoutQ53G53OrG857KeepsToneAndGivesOtherBoardGeneralVersion()
        {
            this.codeplug.Fields["DeviceInfo.RadInfoOptionExpansionBoardBoardType_A37049"] = "UHF";
            // The test expects TDMA "False" for 7.9.9, which is below the 7100 threshold.
            ASTROFirmware firmware = new ASTROFirmware() { SoftwareVersion = "7.9.9", LTEOptBrdHwHostVersion = "L1", OptBrdHwHostVersion = "B1" };

            // "4" is 0x4, binary 0100, which buys only Q806. The test expects the FPP field
            // "False" and the tone set kept when none of Q53, G53 or G857 is bought.
            Dictionary<string, string> fields = ASTROSpecialFeatures.Instance.Flashport(this.radio, this.codeplug, "4", this.config, "2.0", firmware).Value.Fields;

            Assert.Equal(("True", "False"), (fields["FPSOptionQ806"], fields["FPSFirmwareTDMA"]));
            Assert.Equal("False", fields["ExtendedFields.RadInfoLabtoolFPPNonFEDVersion_A8143"]);
            Assert.Equal("old", fields["ExtendedFields.RadWideEmergencyRxTxAlertToneSet_A41508"]);
            // A board type other than LTE is expected to take the general board version, B1.
            Assert.Equal("B1", fields["DeviceInfo.RadInfoOptionExpansionBoardBoardFirmwareVersion_A37048"]);
        }

        [Fact]
        public void DocumentFlashportWithoutASTROFirmwareKeepsDeviceInfo()
        {
            IBLDocument doc = RadioData_Operations.SingleInstance.GetFullFilledDocument(this.config, new KeyValuePair<Radio, Codeplug>(this.radio, this.codeplug));

            // "8" is 0x8, which buys only G857. G857 first appears in codeplug 2.0, so on 1.0 its
            // field is not requested.
            doc = ASTROSpecialFeatures.Instance.Flashport(doc, ModelNumber, "8", "1.0", new Package());

            Dictionary<string, string> fields = RadioData_Operations.SingleInstance.BLDocumentToEMRadio(doc).Value.Fields;
            // Q53 and TDMA are requested and not bought, so they are written "False". G857 is not
            // requested, so it stays "old".
            Assert.Equal(("False", "False", "old"), (fields["FPSFirmwareTDMA"], fields["FPSOptionQ53"], fields["FPSOptionG857"]));
            // A plain Package is not an ASTROFirmware, and the test expects the device info fields
            // to be left unchanged.
            Assert.Equal("old", fields["DeviceInfo.RadInfoGeneralDSPVersion_A7892"]);
            Assert.Equal("3", fields["ExtendedFields.RadInfoFLASHportNumberofTimesFlashed_A8581"]);
        }

        [Fact]
        public void StoredCountThatIsNotAnIntegerThrows()
        {
            this.codeplug.Fields["ExtendedFields.RadInfoFLASHportNumberofTimesFlashed_A8581"] = "two";

            // The stored count "two" is expected to fail integer parsing with FormatException, not
            // be skipped.
            Assert.Throws<FormatException>(() => ASTROSpecialFeatures.Instance.Flashport(this.radio, this.codeplug, "1", this.config, "2.0", new Package()));
        }
    }
}
