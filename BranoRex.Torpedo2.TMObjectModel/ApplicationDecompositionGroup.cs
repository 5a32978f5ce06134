/*
 * Roots the application's decomposition in four fixed sub-groups, all created in the constructor
 * so that resolveGuids can call each one without a null check. The node has no editable child type
 * and allows only HaveChildren. The groups are therefore changed through their own rules, not
 * through this node.
 */
using System;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// The decomposition of the application: its components, data, roles and external
	/// dependencies. Every group is created here, so a new model never has a null group.
	/// </summary>
	public class ApplicationDecompositionGroup : TMBaseObject
	{
		private ComponentsGroup _componentsGroup;
		/// <summary>
		/// Setters accept any value, including null, so the constructor's non-null groups last only
		/// until a setter replaces one. After that, resolveGuids would throw
		/// NullReferenceException.
		/// </summary>
		public ComponentsGroup ComponentsGroup
		{
			get{return _componentsGroup;}
			set{_componentsGroup = value;}
		}

		private ApplicationDataGroup _applicationDataGroup;
		public ApplicationDataGroup ApplicationDataGroup
		{
			get{return _applicationDataGroup;}
			set{_applicationDataGroup = value;}
		}

		private RolesGroup _rolesGroup;
		public RolesGroup RolesGroup
		{
			get{return _rolesGroup;}
			set{_rolesGroup = value;}
		}

		private ExternalDependenciesGroup _externalDependenciesGroup;
		public ExternalDependenciesGroup ExternalDependenciesGroup
		{
			get{return _externalDependenciesGroup;}
			set{_externalDependenciesGroup = value;}
		}

		public ApplicationDecompositionGroup()
		{
			Name = "Application Decomposition";
			TMNodeType = TMNodeType.NonEditable;
			_componentsGroup = new ComponentsGroup();
			_applicationDataGroup = new ApplicationDataGroup();
			_rolesGroup = new RolesGroup();
			_externalDependenciesGroup = new ExternalDependenciesGroup();
		}

		public override Type myEditableChildrenType()
		{
			return null;
		}

		public override bool resolveGuids(TMBaseObject tm)
		{
			// Groups are resolved in this order: roles, data, components, then external
			// dependencies. Each group's result is dropped, and true is returned regardless.
			_rolesGroup.resolveGuids(tm);
			_applicationDataGroup.resolveGuids(tm);
			_componentsGroup.resolveGuids(tm);
			_externalDependenciesGroup.resolveGuids(tm);
			return true;
		}

		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			return oper == EnumAllowedOperations.HaveChildren;
		}

		public override string ObjectsLocking(ThreatModel tm)
		{
			return null;
		}
	}
}
