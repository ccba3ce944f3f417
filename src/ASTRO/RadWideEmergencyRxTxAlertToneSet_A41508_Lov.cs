using System.Collections.Generic;

namespace ASTRO.RadioFeatures.Consts
{
    /// <summary>
    /// Values of the emergency alert tone set field.
    /// </summary>
    public static class RadWideEmergencyRxTxAlertToneSet_A41508_Lov
    {
        public static readonly KeyValuePair<string, string> ID_TACTICALTONESET = new KeyValuePair<string, string>("TACTICALTONESET", "Tactical Tone Set");
    }
}
