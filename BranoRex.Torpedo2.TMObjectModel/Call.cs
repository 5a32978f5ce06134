using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// One step of a use case: a caller (a role, component, object or external dependency) does an
	/// action on a component, object or external dependency, sending and receiving data. The
	/// caller, the target and the data are saved by Guid and linked again by resolveGuids. Roles
	/// are the roles the call runs under; they are derived by ResolveRole and not saved.
	/// </summary>
	[Serializable()]
	public class Call : TMBaseObject
	{
		private TMBaseObject oCaller;
		private Guid callerGuid;
		private TMBaseObject oComponent;
		private Guid componentGuid;
		private string mAction = "";
		private EnumAuthorization oAuthorization = EnumAuthorization.Impersonate;
		private ArrayList arDataSent = new ArrayList();
		private ArrayList arDataSentGuids = new ArrayList();
		private ArrayList arDataRecieved = new ArrayList();
		private ArrayList arDataRecievedGuids = new ArrayList();
		private ArrayList arRoles = new ArrayList();

		/// <summary>
		/// The calls of the same use case whose target is this call's caller, filled by
		/// resolveCallGuids.
		/// </summary>
		[XmlIgnore]
		public ArrayList arGetRolesCalls = new ArrayList();

		public Call()
		{
			this.Name = "Call";
			this.TMNodeType = TMNodeType.Editable;
		}

		[XmlIgnore]
		public TMBaseObject Caller
		{
			get { return oCaller; }
			set { oCaller = value; }
		}
		/// <summary>
		/// Reads come from the linked caller; a value set here is used by resolveGuids.
		/// </summary>
		public Guid CallerGuid
		{
			get
			{
				if (oCaller == null)
					return Guid.Empty;
				return oCaller.Guid;
			}
			set { callerGuid = value; }
		}
		[XmlIgnore]
		public TMBaseObject Component
		{
			get { return oComponent; }
			set { oComponent = value; }
		}
		public Guid ComponentGuid
		{
			get
			{
				if (oComponent == null)
					return Guid.Empty;
				return oComponent.Guid;
			}
			set { componentGuid = value; }
		}
		public string Action
		{
			get { return mAction; }
			set { mAction = value; }
		}
		public EnumAuthorization Authorization
		{
			get { return oAuthorization; }
			set { oAuthorization = value; }
		}
		[XmlIgnore]
		public IList DataSent
		{
			get { return arDataSent; }
		}
		[XmlArrayItem(typeof(Guid))]
		public IList DataSentGuids
		{
			get { return GuidsOf(arDataSent, arDataSentGuids); }
		}
		[XmlIgnore]
		public IList DataRecieved
		{
			get { return arDataRecieved; }
		}
		[XmlArrayItem(typeof(Guid))]
		public IList DataRecievedGuids
		{
			get { return GuidsOf(arDataRecieved, arDataRecievedGuids); }
		}
		[XmlIgnore]
		public IList Roles
		{
			get { return arRoles; }
		}

		/// <summary>
		/// Rebuilds the saved Guid list from the live list, as Component does for its roles.
		/// </summary>
		private static IList GuidsOf(ArrayList objects, ArrayList guids)
		{
			guids.Clear();
			foreach (TMBaseObject o in objects)
			{
				if (!guids.Contains(o.Guid))
					guids.Add(o.Guid);
			}
			return guids;
		}

		public override Type myEditableChildrenType()
		{
			return null;
		}

		/// <summary>
		/// Links the saved caller, target and data. False when any of them is not found.
		/// </summary>
		public override bool resolveGuids(TMBaseObject tm)
		{
			ThreatModel model = (ThreatModel)tm;
			bool blnAll = true;
			if (callerGuid != Guid.Empty)
			{
				oCaller = Find(model, callerGuid);
				if (oCaller == null)
					blnAll = false;
			}
			if (componentGuid != Guid.Empty)
			{
				oComponent = Find(model, componentGuid);
				if (oComponent == null)
					blnAll = false;
			}
			if (!ResolveData(model, arDataSentGuids, arDataSent))
				blnAll = false;
			if (!ResolveData(model, arDataRecievedGuids, arDataRecieved))
				blnAll = false;
			return blnAll;
		}

		private static bool ResolveData(ThreatModel tm, ArrayList guids, ArrayList objects)
		{
			bool blnAll = true;
			foreach (Guid g in guids)
			{
				TMBaseObject o = tm.ApplicationDecompositionGroup.ApplicationDataGroup.Get(g);
				if (o == null)
					blnAll = false;
				else if (!objects.Contains(o))
					objects.Add(o);
			}
			guids.Clear();
			return blnAll;
		}

		/// <summary>
		/// Searches the roles, the components and their objects, and the external dependencies.
		/// </summary>
		private static TMBaseObject Find(ThreatModel tm, Guid guid)
		{
			ApplicationDecompositionGroup adg = tm.ApplicationDecompositionGroup;
			TMBaseObject o = adg.RolesGroup.UserRolesGroup.Get(guid);
			if (o == null)
				o = adg.RolesGroup.ServiceRolesGroup.Get(guid);
			if (o == null)
				o = adg.ExternalDependenciesGroup.Get(guid);
			foreach (Component c in adg.ComponentsGroup.Collection)
			{
				if (o != null)
					break;
				if (c.Guid == guid)
					o = c;
				else
					o = c.Get(guid);
			}
			return o;
		}

		/// <summary>
		/// Fills arGetRolesCalls with the calls of the use case whose target is this call's
		/// caller. False when there are none.
		/// </summary>
		public bool resolveCallGuids(ApplicationUseCase useCase)
		{
			foreach (Call c in useCase.Calls)
			{
				if (c != this && oCaller != null && c.Component == oCaller && !arGetRolesCalls.Contains(c))
					arGetRolesCalls.Add(c);
			}
			return arGetRolesCalls.Count > 0;
		}

		/// <summary>
		/// Sets Roles: a role caller is its own role. Otherwise an Impersonate call runs under the
		/// roles of the calls that reached its caller, and a Delegate_Caller call under the role
		/// that holds the calling component's RunAs identity.
		/// </summary>
		public void ResolveRole(ThreatModel tm)
		{
			arRoles.Clear();
			if (oCaller is Role)
			{
				arRoles.Add(oCaller);
			}
			else if (oAuthorization == EnumAuthorization.Impersonate)
			{
				foreach (Call c in arGetRolesCalls)
				{
					foreach (Role r in c.Roles)
					{
						if (!arRoles.Contains(r))
							arRoles.Add(r);
					}
				}
			}
			else if (oCaller is Component && ((Component)oCaller).RunAs != null)
			{
				ArrayList arAll = new ArrayList(tm.ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Collection);
				arAll.AddRange(tm.ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Collection);
				foreach (Role r in arAll)
				{
					if (r.Identities.Contains(((Component)oCaller).RunAs))
					{
						arRoles.Add(r);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Delete is refused when this is the last call of its caller role in the model, as the
		/// role would no longer act in any use case.
		/// </summary>
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			switch (oper)
			{
				case EnumAllowedOperations.Copy: return true;
				case EnumAllowedOperations.Delete: return ObjectsLocking(tm) == "";
				case EnumAllowedOperations.Move: return true;
				default: return false;
			}
		}

		public override string ObjectsLocking(ThreatModel tm)
		{
			if (!(oCaller is Role))
				return "";
			foreach (ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				foreach (Call c in use.Calls)
				{
					if (c != this && c.Caller == oCaller)
						return "";
				}
			}
			return "Role: " + oCaller.Name + "\r\n";
		}

		/// <summary>
		/// The copy shares the caller, target, data and roles with this call.
		/// </summary>
		public override TMBaseObject Clone()
		{
			Call c = (Call)base.Clone();
			c.arDataSent = new ArrayList(arDataSent);
			c.arDataSentGuids = new ArrayList();
			c.arDataRecieved = new ArrayList(arDataRecieved);
			c.arDataRecievedGuids = new ArrayList();
			c.arRoles = new ArrayList(arRoles);
			c.arGetRolesCalls = new ArrayList();
			return c;
		}
	}
}
