/*
 * Shows a modal risk form for one threat, pre-filled with stored Impact and Probability values
 * when present, and returns what the form reports through its ReturnValue event. The handler
 * writes into a field that is cleared before the dialog opens and read after it closes, so a form
 * that never raises the event yields null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;
using ICalculateRisk = BranoRex.Torpedo2.TMObjectModel.Interfaces.ICalculateRisk;


namespace BranoRex.Torpedo2.Plugins.Risk
{
    public delegate void ReturnHandler(RiskReturn returnvalue);
    public class RiskCalculator:MarshalByRefObject, ICalculateRisk
    {
        #region instance variables
        RiskReturn objRisk = null;
    #endregion

        private void oRisk_ReturnValue(RiskReturn returnvalue)
        {

            objRisk = returnvalue;
        }

        #region ICalculateRisk Members

        RiskReturn ICalculateRisk.CalculateRisk(ThreatModel currentTM, Threat currentThreat, XMLHashTable riskParams)
        {
            // Cleared so that a result from an earlier call is not returned when this dialog
            // reports nothing.
            objRisk = null;
            frmRisk oRisk = new frmRisk();
            oRisk.Threat = currentThreat;
            oRisk.lblThreat.Text = currentThreat.Name;
            oRisk.ReturnValue += new ReturnHandler(oRisk_ReturnValue);
            try
            {
                
                
                    if (riskParams != null)
                    {
                        // Both keys are needed; with either missing, the form opens without
                        // SetRisk being called.
                        if (riskParams.Dictionary.ContainsKey("Impact") && riskParams.Dictionary.ContainsKey("Probability"))
                        {
                            oRisk.SetRisk(riskParams.Dictionary["Impact"], riskParams.Dictionary["Probability"]);

                        }

                    
                    }
            }
            catch
            { }
            // ShowDialog blocks until the form closes, so any ReturnValue event has already set
            // objRisk when it is read below.
            oRisk.ShowDialog();
            oRisk.Dispose();
            return objRisk;
        }
    #endregion
}

}
