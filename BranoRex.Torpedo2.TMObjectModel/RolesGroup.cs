/*
 * Groups the model's roles in two fixed child groups, user roles and service roles. The
 * constructor creates both, so they exist before a model is loaded or linked. resolveGuids hands
 * the model down to each group. Threat.resolveGuids looks a saved role Guid up in the user roles
 * first and then in the service roles.
 */
using System;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Holds the user roles and the service roles in two groups.
	/// </summary>
	public class RolesGroup : TMBaseObject
	{
		private UserRolesGroup _userRolesGroup;
		public UserRolesGroup UserRolesGroup
		{
			get{return _userRolesGroup;}
			set{_userRolesGroup = value;}
		}

		private ServiceRolesGroup _serviceRolesGroup;
		public ServiceRolesGroup ServiceRolesGroup
		{
			get{return _serviceRolesGroup;}
			set{_serviceRolesGroup = value;}
		}

		public RolesGroup()
		{
			Name = "Roles";
			TMNodeType = TMNodeType.NonEditable;
			_userRolesGroup = new UserRolesGroup();
			_serviceRolesGroup = new ServiceRolesGroup();
		}

		public override Type myEditableChildrenType()
		{
			return null;
		}

		public override bool resolveGuids(TMBaseObject tm)
		{
			_userRolesGroup.resolveGuids(tm);
			_serviceRolesGroup.resolveGuids(tm);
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
