using System;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// One entry of a data item's access control list: what a role may do with the data, and the
	/// condition it must meet when the access is conditional.
	/// </summary>
	public class ConditionalAccessControl : TMBaseObject
	{
		private Role _role;
		private Guid _roleGuid;
		private bool blnCreate = false;
		private bool blnRead = false;
		private bool blnUpdate = false;
		private bool blnDelete = false;
		private bool blnConditional = false;
		private string _condition = "";

		public ConditionalAccessControl()
		{
			this.Name = "Conditional Access Control";
			this.TMNodeType = TMNodeType.Editable;
		}

		[XmlIgnore]
		public Role Role
		{
			get { return _role; }
			set { _role = value; }
		}
		/// <summary>
		/// Reads come from the linked role; a value set here is used by resolveGuids.
		/// </summary>
		public Guid RoleGuid
		{
			get
			{
				if (_role == null)
					return Guid.Empty;
				return _role.Guid;
			}
			set { _roleGuid = value; }
		}
		public bool Create { get { return blnCreate; } set { blnCreate = value; } }
		public bool Read { get { return blnRead; } set { blnRead = value; } }
		public bool Update { get { return blnUpdate; } set { blnUpdate = value; } }
		public bool Delete { get { return blnDelete; } set { blnDelete = value; } }
		public bool ConditionalAccess { get { return blnConditional; } set { blnConditional = value; } }
		public string Condition { get { return _condition; } set { _condition = value; } }

		public override Type myEditableChildrenType()
		{
			return null;
		}

		/// <summary>
		/// Links the saved role Guid, searching user roles before service roles. False when it is
		/// not found.
		/// </summary>
		public override bool resolveGuids(TMBaseObject tm)
		{
			RolesGroup rg = ((ThreatModel)tm).ApplicationDecompositionGroup.RolesGroup;
			TMBaseObject o = rg.UserRolesGroup.Get(_roleGuid);
			if (o == null)
				o = rg.ServiceRolesGroup.Get(_roleGuid);
			if (o == null)
				return false;
			_role = (Role)o;
			return true;
		}

		/// <summary>
		/// Nothing refers to an access rule, so it can always be deleted.
		/// </summary>
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			switch (oper)
			{
				case EnumAllowedOperations.Copy: return true;
				case EnumAllowedOperations.Delete: return true;
				default: return false;
			}
		}

		public override string ObjectsLocking(ThreatModel tm)
		{
			return "";
		}
	}
}
