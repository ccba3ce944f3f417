using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BL.Operations;
using BL.Operations.PacSpecialLogic.Service;
using CommonUtility.DesignPattern;
using Pritatro.CommonCPS.Server.CommonUtility;

namespace ASTRO.Operations.PacSpecialLogic
{
    /// <summary>
    /// ASTRO flash code logic: each bit of a flash code buys one option of the table.
    /// </summary>
    public class PacSpecialLogicImp : Singleton<PacSpecialLogicImp>, IPacSpecialLogic
    {
        /// <summary>
        /// The ASTRO options in flash code bit order, bit 0 first.
        /// </summary>
        public List<Option> Options { get; } = new List<Option>()
        {
            new Option() { OptionTag = "Q53", FieldName = "FPSOptionQ53", Since = new Version(1, 0) },
            new Option() { OptionTag = "G53", FieldName = "FPSOptionG53", Since = new Version(1, 0) },
            new Option() { OptionTag = "Q806", FieldName = "FPSOptionQ806", Since = new Version(1, 0) },
            new Option() { OptionTag = "G857", FieldName = "FPSOptionG857", Since = new Version(2, 0) }
        };

        /// <summary>
        /// The options that a hexadecimal flash code (dashes left out) buys, in table order. The
        /// model number must be H and eleven capital letters or digits.
        /// </summary>
        public OptionsCollection GetASTROOptionsCollection(string modelNumber, string flashCode)
        {
            if (!Regex.IsMatch(modelNumber, "^H[A-Z0-9]{11}$"))
            {
                throw new ArgumentException("Invalid model number: " + modelNumber);
            }
            ulong bits = Convert.ToUInt64(flashCode.Replace("-", ""), 16);
            if (bits >> this.Options.Count != 0)
            {
                throw new ArgumentException("Flash code buys an unknown option: " + flashCode);
            }
            OptionsCollection optionsCollection = new OptionsCollection();
            for (int bit = 0; bit < this.Options.Count; bit++)
            {
                if ((bits >> bit & 1) == 1)
                {
                    optionsCollection.OptionsList.Add(this.Options[bit]);
                }
            }
            return optionsCollection;
        }
    }
}
