/*
 * Defines the document model that flash port code reads and writes: a document holding one radio
 * record, whose fields and named child record sets are reached by name. The BL classes back these
 * interfaces with dictionaries and lists. RadioData_Operations builds them from a configuration
 * and codeplug and casts them back to these concrete types.
 */
using System.Collections.Generic;
using Pritatro.CommonCPS.Server.EntityModel;
using BL.Core.Interface;

namespace BL.Core.Interface
{
    public interface IBLDocument
    {
        ProductFamily ProductLine { get; }
        /// <summary>
        /// Field writes such as ApplyMVO go through this record, by field name.
        /// </summary>
        IRecord CurRadio { get; }
    }

    public interface IRecord
    {
        IField GetField(string fieldName);
        /// <summary>
        /// This is typed as object. Callers in RadioData_Operations cast the result to BLRecSet and
        /// use record [0].
        /// </summary>
        object GetChild(string childName);
    }

    public interface IRecSet
    {
        IRecord this[int index] { get; }
    }

    public interface IField
    {
        object GetFieldValue();
        void SetFieldValue(object value);
    }
}

namespace BL.Core
{
    /// <summary>
    /// A radio's document: its radio record, product line and the radio it was made for.
    /// </summary>
    public class BLDocument : IBLDocument
    {
        public ProductFamily ProductLine { get; set; }
        public IRecord CurRadio { get; set; }
        /// <summary>
        /// The interface does not carry this property, so BLDocumentToEMRadio casts the document to
        /// BLDocument to get the radio back.
        /// </summary>
        public Radio Radio { get; set; }
    }

    /// <summary>
    /// A record of fields and child record sets; an unknown name throws KeyNotFoundException.
    /// </summary>
    public class BLRecord : IRecord
    {
        public Dictionary<string, IField> Fields { get; } = new Dictionary<string, IField>();
        public Dictionary<string, BLRecSet> Children { get; } = new Dictionary<string, BLRecSet>();

        public IField GetField(string fieldName)
        {
            return this.Fields[fieldName];
        }

        public object GetChild(string childName)
        {
            return this.Children[childName];
        }
    }

    public class BLRecSet : List<IRecord>, IRecSet
    {
    }

    public class BLField : IField
    {
        /// <summary>
        /// Values are stored untyped, so a field may hold a string or any object that SetFieldValue
        /// was given.
        /// </summary>
        private object _Value;

        public object GetFieldValue()
        {
            return this._Value;
        }

        public void SetFieldValue(object value)
        {
            this._Value = value;
        }
    }
}
