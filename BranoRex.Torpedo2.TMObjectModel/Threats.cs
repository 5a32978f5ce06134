/*
 * Holds the model's threats in three fixed groups: confidentiality, integrity and availability.
 * The constructor creates all three. resolveGuids hands the model to each group in turn and
 * returns true whatever they report. Program.Risk searches the three groups in this same order
 * when it looks for a threat by name.
 */
using System;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// The model's threats, one group for each threat class.
	/// </summary>
	public class Threats : TMBaseObject
	{
		private ConfidentialityThreatsGroup _confidentialityThreats;
		public ConfidentialityThreatsGroup ConfidentialityThreats
		{
			get{return _confidentialityThreats;}
			set{_confidentialityThreats = value;}
		}

		private IntegrityThreatsGroup _integrityThreats;
		public IntegrityThreatsGroup IntegrityThreats
		{
			get{return _integrityThreats;}
			set{_integrityThreats = value;}
		}

		private AvailabilityThreatsGroup _availabilityThreats;
		public AvailabilityThreatsGroup AvailabilityThreats
		{
			get{return _availabilityThreats;}
			set{_availabilityThreats = value;}
		}

		public Threats()
		{
			Name = "Threats";
			TMNodeType = TMNodeType.NonEditable;
			_confidentialityThreats = new ConfidentialityThreatsGroup();
			_integrityThreats = new IntegrityThreatsGroup();
			_availabilityThreats = new AvailabilityThreatsGroup();
		}

		public override Type myEditableChildrenType()
		{
			return null;
		}

		public override bool resolveGuids(TMBaseObject tm)
		{
			_confidentialityThreats.resolveGuids(tm);
			_integrityThreats.resolveGuids(tm);
			_availabilityThreats.resolveGuids(tm);
			return true;
		}

		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			// Only HaveChildren is allowed, so the node itself can't be copied, moved or deleted.
			return oper == EnumAllowedOperations.HaveChildren;
		}

		public override string ObjectsLocking(ThreatModel tm)
		{
			return null;
		}
	}
}
