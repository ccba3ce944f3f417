/*
 * Data carried between the transporter that picks FPS field values and the MVO provider that
 * writes them into a document. The transporter fills MvoEntry and Fields_OfOptions, and ApplyMVO
 * writes each pair.
 */
using System.Collections.Generic;
using BL.Operations;
using BL.RadioDataHandler.Interface.DataContract;
using BL.Utility;
using Pritatro.CommonCPS.Server.EntityModel;

namespace BL.RadioDataHandler.Interface.DataContract
{
    public class MVOEntry
    {
        public string ModelNumber { get; set; }
        public string FlashCode { get; set; }
        /// <summary>
        /// Parsed when it is built, so a bad codeplug version string throws before any option is
        /// checked.
        /// </summary>
        public BLVersion Version { get; set; }
    }

    /// <summary>
    /// An MVO entry with the FPS field values ("True" or "False") to apply.
    /// </summary>
    public class MVOArgs
    {
        public MVOEntry MvoEntry { get; set; }
        /// <summary>
        /// Keys must name fields of the document's radio record, because ApplyMVO looks each one up
        /// there.
        /// </summary>
        public Dictionary<string, string> Fields_OfOptions { get; set; }
    }
}

namespace BL.Constructor.Interface
{
    public interface IRadioDataTransporter
    {
        MVOArgs RetrieveMVOForFlashport(KeyValuePair<Radio, Codeplug> emRadio, List<string> requestedFieldIds, OptionsCollection optionsCollection, string codeplugVersion);
    }
}
