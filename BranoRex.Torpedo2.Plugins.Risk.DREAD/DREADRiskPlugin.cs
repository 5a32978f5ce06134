/*
 * Works out a threat's risk by showing a DREAD dialog for that threat, prefilled from five stored
 * scores in the risk parameters when all are present. The dialog hands its result back through its
 * ReturnValue event. The handler stores that result in a field, and CalculateRisk returns the
 * field after the dialog closes, or null if the event never fired.
 */
using System;
using System.Collections.Generic;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;
using ICalculateRisk = BranoRex.Torpedo2.TMObjectModel.Interfaces.ICalculateRisk;

namespace BranoRex.Torpedo2.Plugins.Risk
{
    /// <summary>
    /// Signature of the dialog's ReturnValue event, which passes back the computed RiskReturn.
    /// </summary>
    public delegate void ReturnHandler(RiskReturn returnvalue);

    public class DREADRiskPlugin : MarshalByRefObject, ICalculateRisk
    {
        private RiskReturn objRisk = null;

        #region ICalculateRisk Members

        RiskReturn ICalculateRisk.CalculateRisk(ThreatModel currentTM, Threat currentThreat, XMLHashTable riskParams)
        {
            // Reset so a result left from an earlier call is not returned when the dialog raises
            // no event this time.
            objRisk = null;
            DREAD dialog = new DREAD();
            dialog.Threat = currentThreat;
            dialog.lblThreat.Text = currentThreat.Name;
            dialog.ReturnValue += new ReturnHandler(dialog_ReturnValue);
            try
            {
                if (riskParams != null)
                {
                    // Prefill only if all five keys exist; a value Convert.ToInt32 rejects throws,
                    // is swallowed below, and leaves the dialog's defaults.
                    if (riskParams.Dictionary.ContainsKey("DamagePotential") &&
                         riskParams.Dictionary.ContainsKey("Reproducability") &&
                         riskParams.Dictionary.ContainsKey("Exploitability") &&
                         riskParams.Dictionary.ContainsKey("AffectedUsers") &&
                         riskParams.Dictionary.ContainsKey("Discoverability"))
                    {

                       
                        dialog.SetRisk( Convert.ToInt32(riskParams.Dictionary["DamagePotential"]),
                          Convert.ToInt32(riskParams.Dictionary["Reproducability"]),
                          Convert.ToInt32(riskParams.Dictionary["Exploitability"]),
                          Convert.ToInt32(riskParams.Dictionary["AffectedUsers"]),
                          Convert.ToInt32(riskParams.Dictionary["Discoverability"]));
                    }
                }
            }
            catch
            {
                // use default severity
            }

            // The result is read only after this modal call returns and the dialog is disposed.
            dialog.ShowDialog();
            dialog.Dispose();
            return objRisk;
        }

        private void dialog_ReturnValue(RiskReturn returnvalue)
        {
            objRisk = returnvalue;
        }

        #endregion
    }
}
