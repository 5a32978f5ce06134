namespace BranoRex.Torpedo2.TMObjectModel.Interfaces
{
    /// <summary>
    /// Torpedo Plugin interface to perform a custom risk calculation.
    /// </summary>
    public interface ICalculateRisk
    {
        // Does the risk calculation based on the given threat model and threat.
        // If the riskParams parameter is passed by the caller in CalculateRiskRequest, then they should be used by the plugin
        // to determine how to calcuate and assign the risk.  In this case the caller either entered them in the UI or they
        // came from the TM file, so they are guaranteed to be right.  If riskParams is NULL, the plugin should determine
        // for itself which risk level to assign to the threat.
        RiskReturn CalculateRisk(TMObjectModel.ThreatModel currentTM, TMObjectModel.Threat currentThreat, XMLHashTable riskParams);        
    }
}
