namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Most of the threat interface is implemented in the base class.
	/// This class is used to distinguish availability threat.
	/// It contains two properties for the Availability Threat Class:
	/// 	IsDestructive
	/// 	IsResourceUnavailable
	/// as referenced in the P5 TP4 Threat worksheet
	/// </summary>
	public class AvailabilityThreat : Threat
	{
		private bool blnIsDestructive = false;
		private bool blnIsResourceUnavailable = false;
		
		/// <summary>
		/// Miminal Control. the class instance provides all needed properties.
		/// </summary>
		public AvailabilityThreat()
		{
		}

		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public bool IsDestructive
		{
			get{return blnIsDestructive;}
			set{blnIsDestructive = value;}
		}

		/// <summary>
		/// Parameter as referenced in Worksheet Torpedo Phase5 Threat
		/// </summary>
		public bool IsResourceUnAvailable
		{
			get{return blnIsResourceUnavailable;}
			set{blnIsResourceUnavailable = value;}
		}
		/// <summary>
		/// Builds a separate threat field by field. The two availability flags are the only fields
		/// beyond those every threat carries.
		/// </summary>
		public override TMBaseObject Clone()
		{
			AvailabilityThreat c = new AvailabilityThreat();
			c.Call = Call;
			c.Cost = Cost;
			c.Description = Description;
			c.Impact = Impact;
			c.IsDestructive = IsDestructive;
			c.IsResourceUnAvailable = IsResourceUnAvailable;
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
