namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Most of the threat interface is implemented in the base class.
	/// This class is used to distinguish confidentiality threat.
	/// It contains two properties for the Confidentiality Threat Class:
	///		IsPrivilegeViolation
	///		IsConfidentialDataReveal
	/// as referenced in the P5 TP4 Threat worksheet
	/// </summary>
	public class ConfidentialityThreat : Threat
	{
		private bool blnDataRevelation = false;
		private bool blnPrivilegeViolation = false;
		
		/// <summary>
		/// Minimal control. All properties exist.
		/// </summary>
		public ConfidentialityThreat()
		{
		}

		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public bool IsConfidentialDataReveal
		{
			get{return blnDataRevelation;}
			set{blnDataRevelation = value;}
		}

		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public bool IsPrivilegeViolation
		{
			get{return blnPrivilegeViolation;}
			set{blnPrivilegeViolation = value;}
		}

		/// <summary>
		/// Builds a separate threat field by field. The two confidentiality flags are the only
		/// fields beyond those every threat carries.
		/// </summary>
		public override TMBaseObject Clone()
		{
			ConfidentialityThreat c = new ConfidentialityThreat();
			c.Call = Call;
			c.Cost = Cost;
			c.Description = Description;
			c.Impact = Impact;
			c.IsConfidentialDataReveal = IsConfidentialDataReveal;
			c.IsPrivilegeViolation = IsPrivilegeViolation;
			c.Justification = Justification;
			// Each mitigation assignment is copied through its own Clone into the new threat's
			// list.
			foreach(MitigationAssignment m in Mitigations)
				c.Mitigations.Add(m.Clone());
			c.Name = Name;
			c.Probability = Probability;
			// Risk parameters are added key by key, so the new threat's dictionary must not
			// already hold any of these keys.
			foreach(string key in RiskParams.Dictionary.Keys)
				if(RiskParams.Dictionary.ContainsKey(key))
					c.RiskParams.Dictionary.Add(key, RiskParams.Dictionary[key]);
			c.Risk = Risk;
			c.RiskRating = RiskRating;
			c.Role = Role;
			return c;
		}
	}
}
