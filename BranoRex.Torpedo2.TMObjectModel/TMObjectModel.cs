namespace BranoRex.Torpedo2.TMObjectModel
{
    public interface ICalculateRisk
    {
        bool CalculateRisk(ThreatModel currentTM, Threat currentThreat);
    }

    public interface ITMImport
    {
        /// <summary>
        /// Passed by ref, so an implementation can replace the caller's ThreatModel instance
        /// outright.
        /// </summary>
        bool Import(ref ThreatModel currentTM);
    }
}
