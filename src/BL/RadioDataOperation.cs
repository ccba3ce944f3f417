/*
 * Moves radio data between the flat codeplug form and the record-based document, and builds the
 * field values that a flash port applies. GetFullFilledDocument overlays codeplug values on
 * configuration defaults and groups dotted names under child records. BLDocumentToEMRadio flattens
 * the document back into a codeplug using the same naming. RetrieveMVOForFlashport marks each
 * requested FPS field as bought or not, based on the decoded options.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BL.Constructor.Interface;
using BL.Core;
using BL.Core.Interface;
using BL.Operations;
using BL.RadioDataHandler.Interface.DataContract;
using BL.Utility;
using CommonUtility.DesignPattern;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;

namespace BL.RadioDataOperation
{
    public class RadioDataTransporter : IRadioDataTransporter
    {
        public static IRadioDataTransporter CreateInstance(PACType pacType)
        {
            return new RadioDataTransporter();
        }

        /// <summary>
        /// Each requested field is "True" where an option in the collection has it, else "False".
        /// </summary>
        public MVOArgs RetrieveMVOForFlashport(KeyValuePair<Radio, Codeplug> emRadio, List<string> requestedFieldIds, OptionsCollection optionsCollection, string codeplugVersion)
        {
            MVOArgs args = new MVOArgs();
            // No flash code is set. The codeplug version is parsed here, so a string that is not a
            // version throws.
            args.MvoEntry = new MVOEntry() { ModelNumber = emRadio.Key.ModelNumber, Version = new BLVersion(codeplugVersion) };
            // For example, if the requested fields are the four option fields plus FPSFirmwareTDMA
            // and the options are Q53 and G857, then FPSOptionQ53 and FPSOptionG857 become "True"
            // and the rest "False". TDMA is also "False" because no option carries that field. A
            // requested id that appears twice makes ToDictionary throw.
            args.Fields_OfOptions = requestedFieldIds.ToDictionary(fieldId => fieldId, fieldId => optionsCollection.OptionsList.Any(option => option.FieldName == fieldId).ToString());
            return args;
        }
    }

    public class RadioData_Operations : Singleton<RadioData_Operations>
    {
        /// <summary>
        /// A document of every configuration field, the codeplug's value in place of the default.
        /// </summary>
        public IBLDocument GetFullFilledDocument(Configuration config, KeyValuePair<Radio, Codeplug> emRadio)
        {
            BLRecord radioRecord = new BLRecord();
            // This copy keeps the caller's configuration unchanged while codeplug values replace
            // its defaults.
            Dictionary<string, string> values = new Dictionary<string, string>(config.Fields);
            foreach (KeyValuePair<string, string> field in emRadio.Value.Fields)
            {
                values[field.Key] = field.Value;
            }
            foreach (KeyValuePair<string, string> field in values)
            {
                // "DeviceInfo.X" becomes field X of child DeviceInfo. A name with more dots uses
                // its first part as the child and its last part as the field.
                string[] names = field.Key.Split('.');
                BLRecord record = radioRecord;
                if (names.Length > 1)
                {
                    if (!radioRecord.Children.ContainsKey(names[0]))
                    {
                        // Each child set is created with a single record on the first field that
                        // names it. Later fields of that child all go into this record.
                        radioRecord.Children[names[0]] = new BLRecSet() { new BLRecord() };
                    }
                    record = (BLRecord)radioRecord.Children[names[0]][0];
                }
                BLField blField = new BLField();
                blField.SetFieldValue(field.Value);
                record.Fields[names[names.Length - 1]] = blField;
            }
            return new BLDocument() { ProductLine = emRadio.Key.ProductFamily, CurRadio = radioRecord, Radio = emRadio.Key };
        }

        /// <summary>
        /// The document's radio with a new codeplug of every field, values as invariant strings.
        /// </summary>
        public KeyValuePair<Radio, Codeplug> BLDocumentToEMRadio(IBLDocument doc)
        {
            Codeplug codeplug = new Codeplug();
            // This throws InvalidCastException for any document whose radio record is not a
            // BLRecord, such as one not built by GetFullFilledDocument.
            BLRecord radioRecord = (BLRecord)doc.CurRadio;
            this.AddFields(codeplug, "", radioRecord);
            foreach (KeyValuePair<string, BLRecSet> child in radioRecord.Children)
            {
                // Only record [0] of each child is written back, which is the only record
                // GetFullFilledDocument creates.
                this.AddFields(codeplug, child.Key + ".", (BLRecord)child.Value[0]);
            }
            return new KeyValuePair<Radio, Codeplug>(((BLDocument)doc).Radio, codeplug);
        }

        private void AddFields(Codeplug codeplug, string prefix, BLRecord record)
        {
            foreach (KeyValuePair<string, IField> field in record.Fields)
            {
                // Convert.ToString with the invariant culture turns a null value into an empty
                // string and formats numbers and dates the same way in every culture.
                codeplug.Fields[prefix + field.Key] = Convert.ToString(field.Value.GetFieldValue(), CultureInfo.InvariantCulture);
            }
        }
    }
}
