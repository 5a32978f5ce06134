/*
 * Models an element inside a component that links by reference to relevancies, roles and
 * application data, and saves those links to XML as GUID lists. Each GUID getter rebuilds its list
 * from the live references whenever it is read. After loading, resolveGuids works the other way,
 * looking up each saved GUID in the threat model to fill the reference lists. Delete checks,
 * ObjectsLocking and UpdateReferences all walk the same use case calls, matching this object as
 * Caller or Component.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	public class Object : TMBaseObject
	{
		public Object(){
			arRelevancies = new ArrayList();
			arRelevanciesGuids = new ArrayList();
			_roleGuids = new System.Collections.ArrayList();
			_roles = new System.Collections.ArrayList();
			arAppDataGuids = new ArrayList();
			arAppData = new ArrayList();
			this.TMNodeType = TMNodeType.Editable ;
			this.Name = "Object";
		}
		/// <summary>
		/// Each kind of link keeps a pair of lists: the live objects, and a GUID list that
		/// serialization reads and that loading fills for resolveGuids.
		/// </summary>
		private System.Collections.ArrayList arRelevancies;
		private ArrayList arRelevanciesGuids;
		private string _Description = "";
		private bool blnDataStore=false;
		private ArrayList _roleGuids;
		private ArrayList _roles;
		private ArrayList arAppData;
		private ArrayList arAppDataGuids;

		public string Description { get{ return this._Description;} set{this._Description=value;} }
		public bool IsDatastore { get{ return this.blnDataStore;} set{this.blnDataStore=value;} }

		[System.Xml.Serialization.XmlIgnore]
		public ArrayList ApplicationData{get{return this.arAppData;} set{this.arAppData = value;}}
		[System.Xml.Serialization.XmlArrayItem(typeof(Guid))]
		public IList ApplicationDataGuids{
			get{
				// Clearing first and skipping repeats makes the list mirror arAppData with each
				// GUID once, so two data items sharing a GUID yield one entry.
				arAppDataGuids.Clear();
				foreach(TMBaseObject o in arAppData){
					if(!arAppDataGuids.Contains(o.Guid)) arAppDataGuids.Add(o.Guid);
				}
				return arAppDataGuids;
			}
		}

		[System.Xml.Serialization.XmlArrayItem(typeof(Guid))]
		public IList RoleGuids{
			get{
				_roleGuids.Clear();
				foreach(TMBaseObject o in _roles){
					if(!_roleGuids.Contains(o.Guid)) _roleGuids.Add(o.Guid);
				}
				return _roleGuids;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public IList Roles{
			get{return _roles;}
		}

		[System.Xml.Serialization.XmlArrayItem(typeof(Guid))]
		public IList RelevancyGuids{
			get{
				arRelevanciesGuids.Clear();
				foreach(TMBaseObject o in this.arRelevancies){
					if(!arRelevanciesGuids.Contains(o.Guid)) arRelevanciesGuids.Add(o.Guid);
				}
				return arRelevanciesGuids;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public IList Relevancies{get{return this.arRelevancies;}}

		public override Type myEditableChildrenType() {
			return null;
		}

		public override bool resolveGuids(TMBaseObject tm) {
			TMBaseObject o;
			ArrayList arUnresolved = new ArrayList();
			RelevanciesGroup rg = ((ThreatModel)tm).AttackPatternLibrary.Relevancies;
			// A GUID with no match in the relevancies group is recorded as unresolved, but the
			// remaining GUIDs still resolve.
			foreach(Guid g in this.arRelevanciesGuids){
				o = rg.Get(g);
				if(o != null)	this.arRelevancies.Add(o);
				else {
					arUnresolved.Add(g);
				}
			}
			// IsDatastore is set from whether any application data GUIDs were loaded, overriding
			// any value read in with the object.
			if(this.arAppDataGuids.Count > 0) this.blnDataStore = true;
			else this.blnDataStore = false;
			ApplicationDataGroup ag = ((ThreatModel)tm).ApplicationDecompositionGroup.ApplicationDataGroup;
			foreach(Guid g in this.arAppDataGuids){
				o = ag.Get(g);
				if(o != null)	this.arAppData.Add(o);
				else {
					arUnresolved.Add(g);
				}
			}
			// Only the application data GUID list is emptied after resolving; the relevancy and
			// role GUID lists stay as loaded.
			arAppDataGuids.Clear();
			foreach(Guid g in this._roleGuids){
				o = ((ThreatModel)tm).ApplicationDecompositionGroup.RolesGroup.UserRolesGroup.Get(g);
				if(o != null)	this._roles.Add(o);
				else {
					// A role GUID is tried in the user roles group first and only then in the
					// service roles group.
					o = ((ThreatModel)tm).ApplicationDecompositionGroup.RolesGroup.ServiceRolesGroup.Get(g);
					if(o != null) this._roles.Add(o);
					else arUnresolved.Add(g);
				}
			}
			// False means at least one GUID of any kind found no target; the matched links stay
			// added.
			if(arUnresolved.Count > 0) return false;
			return true;
		}

		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj){
			switch(oper){
				case EnumAllowedOperations.Copy:
					return true;
				case EnumAllowedOperations.Cut:
					return false;
				case EnumAllowedOperations.Delete:
					//Do a check across the entire threat model to see if this is used...
					//Next look at the use cases
					foreach(ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
					{
						foreach(Call c in use.Calls)
						{
							// Delete is refused while any use case call names this object as
							// caller or component.
							if(c.Caller == this) return false;
							if(c.Component == this) return false;
						}
					}
					
					return true;
				case EnumAllowedOperations.HaveChildren:
					return false;
				case EnumAllowedOperations.Move:
					return true;
				case EnumAllowedOperations.Paste:
					return false;
				default:
					return false;
			}
		}

		public override string ObjectsLocking(ThreatModel tm){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				foreach(Call c in use.Calls)
				{
					bool blnShow = false;
					if(c.Caller == this)
					{
						blnShow = true;
					}
					if(c.Component == this) 
					{
						blnShow = true;
					}
					if(blnShow)
					{
						// Each matching call is listed once as a CRLF-ended line, even when it
						// names the object as both caller and component.
						sb.Append("Call: "); sb.Append(c.Name);sb.Append("\r\n");
					}
				}
			}
			return sb.ToString();
		}

		public override void UpdateReferences(ThreatModel tm, TMBaseObject newobject){
			//Next look at the use cases
			foreach(ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				foreach(Call c in use.Calls)
				{
					if(c.Caller == this)
					{
						// Both fields are checked separately, so a call that names the object in
						// both places has both repointed.
						c.Caller = newobject;
					}
					if(c.Component == this) 
					{
						c.Component = newobject;
					}
				}
			}
		}

		public override TMBaseObject Clone() {
			Object c = new Object();
			// The clone shares the same data, relevancy and role objects as the original rather
			// than copying them.
			foreach(ApplicationData a in this.ApplicationData) c.ApplicationData.Add(a);
			c.Description = this.Description;
			c.IsDatastore = this.IsDatastore;
			c.Name = this.Name;
			foreach(Relevancy r in this.Relevancies) c.Relevancies.Add(r);
			foreach(Role r in this.Roles) c.Roles.Add(r);
			return c;
		}
	}
}
