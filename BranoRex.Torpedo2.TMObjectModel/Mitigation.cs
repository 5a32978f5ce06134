using System;
using System.Text;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// A countermeasure that threats point to through MitigationAssignment entries; it has no
	/// children and no saved references of its own.
	/// </summary>
	public class Mitigation : TMBaseObject
	{
		private string sDesc = "";
		private string sHowTo = "";
		private bool blnCore = false;
		private long lngCost = 0;
		public Mitigation() : base()
		{
			this.Name = "Countermeasure";
			this.TMNodeType = TMNodeType.Editable;
			sDesc = "";
			sHowTo = "";
		}
		public string Description
		{
			get { return sDesc;}
			set { sDesc = value; } 
		}
		public string HowTo
		{
			get { return sHowTo;}
			set { sHowTo = value; } 
		}
		public bool IsCore
		{
			get { return blnCore; }
			set { blnCore = value; }
		}
		public long Cost
		{
			get { return lngCost; }
			set { lngCost = value; }
		}
		public override Type myEditableChildrenType()
		{
			return null;
		}
		/// <summary>
		/// Returns true because a countermeasure holds no Guid references to resolve.
		/// </summary>
		public override bool resolveGuids(TMBaseObject tm) 
		{
			return true;
		}
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			switch (oper)
			{
				case EnumAllowedOperations.Copy:
					return true;
				case EnumAllowedOperations.Cut:
					return false;
				// Delete is refused while any availability, confidentiality or integrity threat
				// still has an assignment to this exact instance, compared by reference and not by
				// name.
				case EnumAllowedOperations.Delete:
					// Go thru all Avail threats to see if this mitigation is used by any threats
					foreach (AvailabilityThreat oT in tm.Threats.AvailabilityThreats.Collection)
					{
						foreach (MitigationAssignment oM in oT.Mitigations)
						{
							if (oM.Mitigation == this)
							{
								return false;
							}
						}
					}
					// Go thru all Conf threats to see if this mitigation is used by any threats
					foreach (ConfidentialityThreat oT in tm.Threats.ConfidentialityThreats.Collection)
					{
						foreach (MitigationAssignment oM in oT.Mitigations)
						{
							if (oM.Mitigation == this)
							{
								return false;
							}
						}
					}
					// Go thru all Integ threats to see if this mitigation is used by any threats
					foreach (IntegrityThreat oT in tm.Threats.IntegrityThreats.Collection)
					{
						foreach (MitigationAssignment oM in oT.Mitigations)
						{
							if (oM.Mitigation == this)
							{
								return false;
							}
						}
					}
					return true;
				case EnumAllowedOperations.HaveChildren:
					return false;
				case EnumAllowedOperations.Move:
					return true;
				case EnumAllowedOperations.Paste:
					return false;
				default :
					return false;
			}
		}
		/// <summary>
		/// Lists each threat that blocks deletion on its own "\r\n"-ended line; an empty string
		/// means nothing references this countermeasure.
		/// </summary>
		public override string ObjectsLocking(ThreatModel tm)
		{
			System.Text.StringBuilder oString = new System.Text.StringBuilder();
			// Go thru all Conf threats to see if this mitigation is used by any threats
			foreach (ConfidentialityThreat oT in tm.Threats.ConfidentialityThreats.Collection)
			{
				// The flag keeps a threat that assigns this countermeasure several times from
				// being listed more than once.
				bool blnAdd = false;
				foreach (MitigationAssignment oM in oT.Mitigations)
				{
					if (oM.Mitigation == this)
					{
						blnAdd = true;
					}
				}
				if (blnAdd == true)
				{
					oString.Append("Conf. Threat: ");
					oString.Append(oT.Name);
					oString.Append("\r\n");
				}
			}
			// Go thru all Integ threats to see if this mitigation is used by any threats
			foreach (IntegrityThreat oT in tm.Threats.IntegrityThreats.Collection)
			{
				bool blnAdd = false;
				foreach (MitigationAssignment oM in oT.Mitigations)
				{
					if (oM.Mitigation == this)
					{
						blnAdd = true;
					}
				}
				if (blnAdd == true)
				{
					oString.Append("Int. Threat: ");
					oString.Append(oT.Name);
					oString.Append("\r\n");
				}
			}
			// Go thru all Avail threats to see if this mitigation is used by any threats
			foreach (AvailabilityThreat oT in tm.Threats.AvailabilityThreats.Collection)
			{
				bool blnAdd = false;
				foreach (MitigationAssignment oM in oT.Mitigations)
				{
					if (oM.Mitigation == this)
					{
						blnAdd = true;
					}
				}
				if (blnAdd == true)
				{
					oString.Append("Avail. Threat: ");
					oString.Append(oT.Name);
					oString.Append("\r\n");
				}
			}
			return oString.ToString();
		}
		/// <summary>
		/// Copies only the editable fields; no threat assignment points at the copy, so it starts
		/// unreferenced and can be deleted.
		/// </summary>
		public override TMBaseObject Clone()
		{
			Mitigation oNewObject = new Mitigation();
			oNewObject.Cost = this.Cost;
			oNewObject.Description = this.Description;
			oNewObject.HowTo = this.HowTo;
			oNewObject.IsCore = this.IsCore;
			oNewObject.Name = this.Name;
			return oNewObject;
		}
	}
}
