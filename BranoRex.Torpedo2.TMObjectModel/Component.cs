/*
 * Represents a component node in a threat model, holding child Object entries and references to
 * roles, relevancies, application data and a run-as identity. For saving, each reference list is
 * exposed as a Guid list that is rebuilt from the live objects whenever it is read. After loading,
 * resolveGuids swaps the loaded Guids for objects found in the ThreatModel's groups. It then trims
 * each child Object's roles and data to what this component holds. The operation methods find
 * use-case Calls that point at this component, then pass the same work on to the child Objects.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	public class Component : TMObjectCollection
	{
		private string _description = "";
		/// <summary>
		/// Each Guid list holds the Guids read at load until resolveGuids consumes them; at save
		/// time its getter refills it from the matching live list.
		/// </summary>
		private ArrayList _roleGuids;
		private ArrayList _roles;
		private ArrayList arRelevancies;
		private ArrayList arRelevanciesGuids;
		/// <summary>
		/// Read only by resolveGuids; the RunAsGuid getter reports the live identity's Guid
		/// instead.
		/// </summary>
		private Guid   _runAsGuid;
		private Identity _runAs;
		private ArrayList arAppData;
		private ArrayList arAppDataGuids;
		private string _type = "";
		private string _technology = "";
		/// <summary>
		/// Recomputed by resolveGuids from whether any application data Guids were loaded.
		/// </summary>
		private bool blnDataStore = false;

		public Component() : base()
		{
			this.TMNodeType = TMNodeType.Editable;
			this.Name = "Component";
			this._description = "";
			this._roleGuids = new ArrayList();
			this._roles = new ArrayList();
			this.arRelevancies = new ArrayList();
			this.arRelevanciesGuids = new ArrayList();
			this.arAppDataGuids = new ArrayList();
			this.arAppData = new ArrayList();
			this._runAsGuid = Guid.Empty;
			this._runAs = null;
			this._type = "";
			this._technology = "";
		}

		#region "Properties"
		public string Description
		{
			get { return _description;}
			set { _description = value; }
		}
		public bool IsDatastore
		{
			get { return blnDataStore; }
			set { blnDataStore = value; }
		}
		[XmlIgnore]
		public ArrayList ApplicationData
		{
			get {	return arAppData;	}
			set {	arAppData = value;	}
		}
		[XmlArrayItem(typeof(Guid))]
		public IList ApplicationDataGuids
		{
			get
			{
				// Rebuilt on every read so the saved list follows ApplicationData, and an item
				// referenced twice is written once. The list returned is the field itself, so the
				// next read clears it again.
				this.arAppDataGuids.Clear();
				foreach(TMBaseObject oT in arAppData)
				{
					if (!arAppDataGuids.Contains(oT.Guid))
					{
						arAppDataGuids.Add(oT.Guid);
					}
				}
				return this.arAppDataGuids;
			}
		}
        [XmlArrayItem(typeof(Object))]
		public IList Objects
		{
			get {   return Collection;        }
		}
		[XmlArrayItem(typeof(Guid))]
		public IList RoleGuids
		{
			get
			{
				this._roleGuids.Clear();
				foreach(TMBaseObject oT in _roles)
				{
					if (!_roleGuids.Contains(oT.Guid)) _roleGuids.Add(oT.Guid);
				}
                return this._roleGuids;
			}
		}
        [XmlIgnore]
        public IList Roles
        {
            get {   return _roles; }
        }
		[XmlArrayItem(typeof(Guid))]
		public IList RelevancyGuids
		{
			get
			{
				this.arRelevanciesGuids.Clear();
				foreach(TMBaseObject oT in arRelevancies)
				{
					if (!this.arRelevanciesGuids.Contains(oT.Guid)) arRelevanciesGuids.Add(oT.Guid);
				}
                return this.arRelevanciesGuids;
			}
		}
        [XmlIgnore]
        public IList Relevancies
        {
            get { return arRelevancies; }
        }
		/// <summary>
		/// Getter and setter use different fields. A value set during load is kept for resolveGuids
		/// but reads back as Guid.Empty until RunAs is resolved.
		/// </summary>
		public Guid RunAsGuid
		{
			get 
			{ 
				if(this._runAs == null)
					return Guid.Empty;
				else
					return this._runAs.Guid;
			}
			set { this._runAsGuid = value; }
		}
        [XmlIgnore]
		public Identity RunAs
		{
			get { return this._runAs; }
			set { this._runAs = value;}
		}
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Technology
        {
            get { return _technology; }
            set { _technology = value; }
        }
		#endregion
		public override Type myEditableChildrenType()
		{
			// Paste compares the exact runtime type with this, so subclasses of Object are
			// refused.
			return typeof(Object);
		}
		
		public override string GetChildName()
		{
			return "Object";
		}
		public override object NewChild()
		{
			return new Object();
		}
		/// <summary>
		/// Turns loaded Guids into live objects. Returns false when any role, relevancy or data
		/// Guid is not found, or when a saved run-as identity was not found. A component saved
		/// without one resolves.
		/// </summary>
		public override bool resolveGuids(TMBaseObject tm)
		{
			//fix our UserId that we need to run as
            TMObjectCollection oUserRolesGroup = ((ThreatModel)tm).ApplicationDecompositionGroup.RolesGroup.UserRolesGroup;
            // tm must be a ThreatModel, or these casts throw InvalidCastException.
            TMObjectCollection oServiceRolesGroup = ((ThreatModel)tm).ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup;
			TMBaseObject oT = null;
			bool blnGot = false;
			// The identity is searched for in each user role first, then in service roles only if
			// none matched. The first role whose Get returns non-null wins, and blnGot feeds the
			// result at the end.
			if (this._runAsGuid != System.Guid.Empty)
			{
                foreach (UserRole oRt in oUserRolesGroup.Collection)
                {
                    oT = oRt.Get(_runAsGuid);
                    if (oT != null)
                    {
                        _runAs = (Identity)oT;
                        blnGot = true;
                        break;
                    }
                }
                if (!blnGot)
                {
                    foreach (ServiceRole oRt in oServiceRolesGroup.Collection)
                    {
                        oT = oRt.Get(_runAsGuid);
                        if (oT != null)
                        {
                            _runAs = (Identity)oT;
                            blnGot = true;
                            break;
                        }
                    }
                }
			}
			// Collects every Guid that no group holds; it is only counted for the return value.
			ArrayList arGuidsToRemove = new ArrayList();
            //Find the object(s) in our role array that have the corresponding guids.
            foreach (Guid oGuid in this._roleGuids)
            {
                // User roles are tried before service roles. _roles is appended to, not cleared
                // first.
                TMBaseObject oRt = oUserRolesGroup.Get(oGuid);
                if (oRt != null)
                {
                    _roles.Add(oRt);
                }
                else
                {
                    oRt = oServiceRolesGroup.Get(oGuid);
                    if (oRt != null)
                    {
                        _roles.Add(oRt);
                    }
                    else
                    {
                        arGuidsToRemove.Add(oGuid);
                    }
                }
			}
			
			RelevanciesGroup oRelevancyGroup = ((ThreatModel)tm).AttackPatternLibrary.Relevancies;
			foreach(Guid oGuid in arRelevanciesGuids)
			{
				TMBaseObject oRt = oRelevancyGroup.Get(oGuid);
				if (oRt != null)
				{
					arRelevancies.Add(oRt);
				}
				else
				{
					arGuidsToRemove.Add(oGuid);
				}
			}
			arRelevanciesGuids.Clear();
			// Set before lookup, so two loaded data Guids give true even if neither resolves.
			if (arAppDataGuids.Count > 0)
				blnDataStore = true;
			else
				blnDataStore = false;
			ApplicationDataGroup oDataGroup = ((ThreatModel)tm).ApplicationDecompositionGroup.ApplicationDataGroup;
			foreach(Guid oGuid in arAppDataGuids)
			{
				TMBaseObject oRt = oDataGroup.Get(oGuid);
				if (oRt != null)
				{
					arAppData.Add(oRt);
				}
				else
				{
					arGuidsToRemove.Add(oGuid);
				}
			}
			arAppDataGuids.Clear();
			// Children resolve first, so their Roles and ApplicationData hold live objects for the
			// pruning below; their return values are ignored.
			foreach(Object oRt in this.Collection)
			{
				oRt.resolveGuids(tm);
			}
			// Now clean up any references to our role or appdata that do not exist in our role collection or appdata collection.
			foreach(Object oRt in this.Collection)
			{
				// Iterates a copy because removing from the list being enumerated would make the
				// ArrayList enumerator throw.
				ArrayList arToRemove = new ArrayList();
				arToRemove.AddRange(oRt.Roles);
				// Drops child roles this component lacks, keeping each child's roles a subset of
				// this component's.
				foreach(Role oRole in arToRemove)
				{
					if (this.Roles.Contains(oRole) == false)
					{
						oRt.Roles.Remove(oRole);
					}
				}
			}

			foreach(Object oRt in this.Collection)
			{
				ArrayList arToRemove = new ArrayList();
				// Same subset rule for application data.
				arToRemove.AddRange(oRt.ApplicationData);
				foreach(ApplicationData oAD in arToRemove)
				{
					if (this.ApplicationData.Contains(oAD) == false)
					{
						oRt.ApplicationData.Remove(oAD);
					}
				}
			}
			// Fails when any Guid went unresolved, or a non-empty run-as Guid matched no identity;
			// Guid.Empty counts as resolved.
			if ((arGuidsToRemove.Count) > 0 || (this._runAsGuid != System.Guid.Empty && blnGot == false))
			{
				return false;
			}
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
				// Delete is refused while any use-case Call refers to this component as Caller or
				// as Component.
				case EnumAllowedOperations.Delete:
					// Figure out what Cases use the objects in this component, if tehre are none then we can delete
					foreach (ApplicationUseCase oUC in tm.ApplicationUseCasesGroup.ApplicationUseCases)
					{
						foreach (Call oC in oUC.Calls)
						{
							if (oC.Caller == this)
							{
								return false;
							}
							if (oC.Component == this)
							{
								return false;
							}
						}
					}
					// Figure out if the objects can be delete also.
					foreach (Object oT in this.Objects)
					{
						// Also refused if any child Object refuses its own Delete; no target
						// object applies, so null is passed.
						if (oT.IsOperationAllowed(EnumAllowedOperations.Delete,tm, null) == false)
						{
							return false;
						}
					}
					return true;
				case EnumAllowedOperations.HaveChildren:
					return true;
				case EnumAllowedOperations.Move:
					return true;
				case EnumAllowedOperations.Paste:
					// Only an obj whose runtime type is exactly Object is accepted; a null obj
					// throws NullReferenceException here.
					if (obj.GetType() == this.myEditableChildrenType())
						return true;
					return false;
				default :
					return false;
			}

		}
		/// <summary>
		/// The child Objects are cloned in order; the new component shares this one's
		/// ApplicationData, Relevancy, Role and identity instances instead of getting copies.
		/// </summary>
		public override TMBaseObject Clone()
		{
			Component oNewObject = new Component();
			foreach (ApplicationData oT in this.ApplicationData)
			{
				oNewObject.ApplicationData.Add(oT);
			}
			foreach (Object oT in this.Collection)
			{
				oNewObject.Collection.Add(oT.Clone());
			}
			oNewObject.Description = this.Description;
			// Copied as is, not recomputed from the shared application data.
			oNewObject.IsDatastore = this.IsDatastore;
			oNewObject.Name = this.Name;
			foreach (Relevancy oT in this.Relevancies)
			{
				oNewObject.Relevancies.Add(oT);
			}
			foreach (Role oT in this.Roles)
			{
				oNewObject.Roles.Add(oT);
			}
			oNewObject.RunAs = this.RunAs;
			oNewObject.Technology = this.Technology;
			oNewObject.Type = this.Type;
			return oNewObject;
		}
		public override string ObjectsLocking(ThreatModel tm)
		{
			// Writes one "Call: name" line for each Call that refers to this component. It then
			// writes one "Object: name" line for each child whose own ObjectsLocking is non-empty.
			// Each line ends in CRLF, and an empty result means nothing is listed.
			System.Text.StringBuilder oString = new System.Text.StringBuilder();
			// Figure out how many cases use this component and return.
			foreach (ApplicationUseCase oUC in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				foreach (Call oC in oUC.Calls)
				{
					// Lets a Call that names this component as both Caller and Component be listed
					// once.
					bool blnAdd = false;
					if (oC.Caller == this)
					{
						blnAdd = true;
					}
					if (oC.Component == this)
					{
						blnAdd = true;
					}
					if (blnAdd == true)
					{
						oString.Append("Call: ");
						oString.Append(oC.Name);
						oString.Append("\r\n");
					}
				}
			}
			// Figure out if the objects can be delete also.
			foreach (Object oT in this.Objects)
			{
				if (oT.ObjectsLocking(tm) != "")
				{
					oString.Append("Object: ");
					oString.Append(oT.Name);
					oString.Append("\r\n");
				}
			}
			return oString.ToString();
		}
		public override void UpdateReferences(ThreatModel tm, TMBaseObject newobject)
		{
			// fix all references in Cases to deleted components
			foreach (ApplicationUseCase oUC in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				foreach (Call oC in oUC.Calls)
				{
					// Points each referring Call at newobject instead.
					if (oC.Caller == this)
					{
						oC.Caller = newobject;
					}
					if (oC.Component == this)
					{
						oC.Component = newobject;
					}
				}
			}
			// Children are paired by index, so newobject must have at least as many Objects. A
			// Clone keeps the same order, so the pairs line up.
			if (newobject is Component)
			{
				for (int i = 0; i < this.Objects.Count; i++)
				{
					((Object)(this.Objects[i])).UpdateReferences( tm, ((Object)(((Component)newobject).Objects[i])) );
				}
			}
		}
		public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
		{
			// Any other operation, or a Paste of a non-Object, returns null and leaves this
			// component unchanged.
			if (oper == EnumAllowedOperations.Paste)
			{
				//	For these obects to be pasted, they need to be children of this type.
				if (obj.GetType() == this.myEditableChildrenType())
				{
					obj.Name = this.GetNewChildName(obj);
					Object oO = (Object)obj;
					// Entries are collected first and removed afterwards, because removing during
					// enumeration would break it. For example, an Object pasted from another
					// component keeps only the roles both components share.
					ArrayList oaList = new ArrayList();
					foreach (Role oR in oO.Roles)
					{
						if (this.Roles.Contains(oR) == false)
							oaList.Add(oR);
					}
					foreach (Role oR in oaList)
					{
						oO.Roles.Remove(oR);
					}
					oaList.Clear();
					foreach (ApplicationData oAD in oO.ApplicationData)
					{
						if (this.ApplicationData.Contains(oAD) == false)
							oaList.Add(oAD);
					}
					foreach (ApplicationData oAD in oaList)
					{
						oO.ApplicationData.Remove(oAD);
					}
					// Clears the flag only when no data is left; an Object that keeps data keeps
					// its flag.
					if (oO.ApplicationData.Count == 0)
						oO.IsDatastore = false;
					// The pasted instance itself is added and returned, not a copy.
					this.Collection.Add(obj);
					return obj;
				}
			}
			return null;
		}

	}
}
