namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Most of the threat interface is implemented in the base class.
	/// This class is used to distinguish integrity threat.
	/// It contains four properties for the Integrity Threat Class:
	///		IsAccessControlViolation
	///		IsBusinessLogicViolation
	///		IsDataIntegrityViolation
	///		DefinedBusinessLogic
	/// as referenced in the P5 TP4 Threat worksheet
	/// </summary>
	public class IntegrityThreat : Threat
	{
		private bool blnAccessControlV = false;
		private bool blnBussLogicV = false;
		/// <summary>
		/// The business logic text starts as an empty string, not null.
		/// </summary>
		private string sBussLogicDef = "";
		private bool blnDataIntegrityV = false;
		
		public IntegrityThreat(){}
		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public bool IsAccessControlViolation
		{
			get{return blnAccessControlV;}
			set{blnAccessControlV = value;}
		}

		
		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public bool IsBusinessLogicViolation
		{
			get{return blnBussLogicV;}
			set{blnBussLogicV = value;}
		}

		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public bool IsDataIntegrityViolation
		{
			get{return blnDataIntegrityV;}
			set{blnDataIntegrityV = value;}
		}
		
		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public string DefinedBusinessLogic
		{
			get{return sBussLogicDef;}
			set{sBussLogicDef = value;}
		}

		/// <summary>
		/// Builds a separate threat field by field. The three integrity flags and the business
		/// logic text are the only fields beyond those every threat carries.
		/// </summary>
		public override TMBaseObject Clone()
		{
			IntegrityThreat c = new IntegrityThreat();
			c.Call = Call;
			c.Cost = Cost;
			c.Description = Description;
			c.Impact = Impact;
			c.IsAccessControlViolation = IsAccessControlViolation;
			c.IsBusinessLogicViolation = IsBusinessLogicViolation;
			c.IsDataIntegrityViolation = IsDataIntegrityViolation;
			c.DefinedBusinessLogic = DefinedBusinessLogic;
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
