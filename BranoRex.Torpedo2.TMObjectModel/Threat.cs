using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// The part every threat shares: the call and role it concerns, its rating and response, and
	/// the countermeasures assigned to it. The call and role are saved by Guid and linked again by
	/// resolveGuids.
	/// </summary>
	public abstract class Threat : TMBaseObject
	{
		private Call oCall;
		private Guid callGuid;
		private Role oRole;
		private Guid roleGuid;
		private long lngCost = 0;
		private string sDesc = "";
		/// <summary>
		/// 0 names no member of these enums, so a new threat starts at Low and can be saved.
		/// </summary>
		private EnumImpact oImpact = EnumImpact.Low;
		private EnumProbability oProbability = EnumProbability.Low;
		private EnumRisk oRisk = EnumRisk.None;
		private int iRiskRating = 0;
		private string sJustification = "";
		private ArrayList arMitigations = new ArrayList();
		private XMLHashTable oRiskParams = new XMLHashTable();

		public Threat()
		{
			this.Name = "Threat";
			this.TMNodeType = TMNodeType.Editable;
		}

		[XmlIgnore]
		public Call Call
		{
			get { return oCall; }
			set { oCall = value; }
		}
		public Guid CallGuid
		{
			get
			{
				if (oCall == null)
					return Guid.Empty;
				return oCall.Guid;
			}
			set { callGuid = value; }
		}
		[XmlIgnore]
		public Role Role
		{
			get { return oRole; }
			set { oRole = value; }
		}
		public Guid RoleGuid
		{
			get
			{
				if (oRole == null)
					return Guid.Empty;
				return oRole.Guid;
			}
			set { roleGuid = value; }
		}
		public long Cost { get { return lngCost; } set { lngCost = value; } }
		public string Description { get { return sDesc; } set { sDesc = value; } }
		public EnumImpact Impact { get { return oImpact; } set { oImpact = value; } }
		public EnumProbability Probability { get { return oProbability; } set { oProbability = value; } }
		public EnumRisk Risk { get { return oRisk; } set { oRisk = value; } }
		public int RiskRating { get { return iRiskRating; } set { iRiskRating = value; } }
		public string Justification { get { return sJustification; } set { sJustification = value; } }

		[XmlArrayItem(typeof(MitigationAssignment))]
		public IList Mitigations
		{
			get { return arMitigations; }
		}

		public XMLHashTable RiskParams
		{
			get { return oRiskParams; }
			set { oRiskParams = value; }
		}

		public override Type myEditableChildrenType()
		{
			return null;
		}

		/// <summary>
		/// Links the saved call, role and countermeasures. False when any of them is not found.
		/// </summary>
		public override bool resolveGuids(TMBaseObject tm)
		{
			ThreatModel model = (ThreatModel)tm;
			bool blnAll = true;
			if (callGuid != Guid.Empty)
			{
				oCall = null;
				foreach (ApplicationUseCase use in model.ApplicationUseCasesGroup.ApplicationUseCases)
				{
					if (use.Get(callGuid) != null)
						oCall = (Call)use.Get(callGuid);
				}
				if (oCall == null)
					blnAll = false;
			}
			if (roleGuid != Guid.Empty)
			{
				TMBaseObject o = model.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Get(roleGuid);
				if (o == null)
					o = model.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Get(roleGuid);
				oRole = (Role)o;
				if (oRole == null)
					blnAll = false;
			}
			foreach (MitigationAssignment m in arMitigations)
			{
				if (!m.resolveGuids(model))
					blnAll = false;
			}
			return blnAll;
		}

		/// <summary>
		/// Nothing in the model refers to a threat, so it can always be deleted.
		/// </summary>
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			switch (oper)
			{
				case EnumAllowedOperations.Copy: return true;
				case EnumAllowedOperations.Delete: return true;
				case EnumAllowedOperations.Move: return true;
				default: return false;
			}
		}

		public override string ObjectsLocking(ThreatModel tm)
		{
			return "";
		}
	}
}
