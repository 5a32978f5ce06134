using System;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// A threat's link to one countermeasure of the attack library, saved by Guid.
	/// </summary>
	[Serializable()]
	public class MitigationAssignment
	{
		private Mitigation oMitigation;
		private Guid mitigationGuid;

		public MitigationAssignment()
		{
		}

		[XmlIgnore]
		public Mitigation Mitigation
		{
			get { return oMitigation; }
			set { oMitigation = value; }
		}

		/// <summary>
		/// Reads come from the linked countermeasure; a value set here is used by resolveGuids.
		/// </summary>
		public Guid MitigationGuid
		{
			get
			{
				if (oMitigation == null)
					return Guid.Empty;
				return oMitigation.Guid;
			}
			set { mitigationGuid = value; }
		}

		/// <summary>
		/// Links the saved Guid to the countermeasure under the library's vulnerabilities. False
		/// when it is not found.
		/// </summary>
		public bool resolveGuids(ThreatModel tm)
		{
			foreach (Attack a in tm.AttackPatternLibrary.Attacks.Collection)
			{
				foreach (Vulnerability v in a.Vulnerabilities)
				{
					TMBaseObject o = v.Get(mitigationGuid);
					if (o != null)
					{
						oMitigation = (Mitigation)o;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The copy points at the same countermeasure.
		/// </summary>
		public MitigationAssignment Clone()
		{
			MitigationAssignment c = new MitigationAssignment();
			c.Mitigation = oMitigation;
			return c;
		}
	}
}
