using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Summary description for Role.
	/// </summary>
	public class Role : TMObjectCollection
	{
		private string _description = "";
		private string _authMech = "";
		private string _weight = "";

		public Role()
		{
			this.TMNodeType = TMNodeType.Editable;
			this.Name = "Role";
			this._description = "";
			this._authMech = "";
			this._weight = "";
		}

		public string Description { get{ return this._description;} set{this._description=value;} }
		public string AuthenticationMechanism { get{ return this._authMech;} set{this._authMech=value;} }
		public string Weight { get{ return this._weight;} set{this._weight=value;} }

		[System.Xml.Serialization.XmlArrayItem(typeof(Identity))]
		public IList Identities{get{return this.Collection;}}

		public override Type myEditableChildrenType() {
			return typeof(Identity);
		}

		public override bool resolveGuids(TMBaseObject tm) {
			return true;
		}

		public override string GetChildName(){
			return "Identity";
		}

		public override object NewChild(){
			return new Identity();
		}

		/// <summary>
		/// Delete is refused while anything in the model still names this role: a component, an
		/// object inside a component, a data ACL entry, a use case or a call's caller. Every
		/// identity under the role must also be deletable.
		/// </summary>
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj){
			switch(oper){
				case EnumAllowedOperations.Copy:
					return true;
				case EnumAllowedOperations.Cut:
					return false;
				case EnumAllowedOperations.Delete:
					//Do a check across the entire threat model to see if this is used...
					//First look at the decomposition diagram
					foreach(Component c in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
					{	
						//The base object is an element in the collection
						if(c.Roles.Contains(this))
							return false;
						// Objects inside a component keep their own role lists, so they are
						// checked apart from the component.
						foreach(Object o in c.Objects)
						{
							if(o.Roles.Contains(this)) return false;
						}	
					}
					//next look at the application data access control lists.
					foreach(ApplicationData ad in tm.ApplicationDecompositionGroup.ApplicationDataGroup.ApplicationData)
					{
						foreach(ConditionalAccessControl c in ad.ConditionalAccessControlsGroup.ConditionalAccessControls)
						{
							if(c.Role == this) return false;
						}
					}
					//next look at the use cases.
					foreach(ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
					{
						if(use.Roles.Contains(this)) return false;
						foreach(Call c in use.Calls)
							if(c.Caller == this) return false;
					}
					// Identities get a null object; that is enough here because their Delete check
					// is the only one used.
					foreach(Identity i in Identities){
						if(i.IsOperationAllowed(EnumAllowedOperations.Delete, tm, null) == false){
							return false;
						}
					}
					return true;
				case EnumAllowedOperations.HaveChildren:
					return true;
				case EnumAllowedOperations.Move:
					return true;
				case EnumAllowedOperations.Paste:
					// This is an exact type match, so a subclass of the child type is refused. A
					// null obj throws here.
					if(obj.GetType() == myEditableChildrenType()) return true;
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Lists each item that would block Delete, one "\r\n"-terminated line per item, followed
		/// by whatever the identities report. The result is empty when nothing refers to the role.
		/// </summary>
		public override string ObjectsLocking(ThreatModel tm){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			//First look at the decomposition diagram
			foreach(Component c in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
			{	
				//The base object is an element in the collection
				if(c.Roles.Contains(this))
				{
					sb.Append("Component: "); sb.Append(c.Name);sb.Append("\r\n");
				}
				foreach(Object o in c.Objects)
				{
					if(o.Roles.Contains(this))
					{
						sb.Append("Object: "); sb.Append(o.Name);sb.Append("\r\n");
					}
				}	
			}
			//next look at the application data access control lists.
			foreach(ApplicationData ad in tm.ApplicationDecompositionGroup.ApplicationDataGroup.ApplicationData)
			{
				// A data item is listed once, however many of its ACL entries use the role.
				bool blnUsed = false;
				foreach(ConditionalAccessControl c in ad.ConditionalAccessControlsGroup.ConditionalAccessControls)
				{
					if(c.Role == this) 
					{
						blnUsed= true;
					}
				}
				if(blnUsed)
				{
					sb.Append("Data ACL: "); sb.Append(ad.Name);sb.Append("\r\n");
				}
			}
			//next look at the use cases.
			foreach(ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				// A use case's calls are listed only when the use case itself does not list the
				// role. Delete still checks both.
				if(use.Roles.Contains(this)) 
				{
					sb.Append("Use Case: "); sb.Append(use.Name);sb.Append("\r\n");
				}
				else
				{
					foreach(Call c in use.Calls)
					if(c.Caller == this) 
					{
						sb.Append("Call: "); sb.Append(c.Name);sb.Append("\r\n");
					}
				}
			}
			foreach(Identity i in Identities)
				sb.Append(i.ObjectsLocking(tm));
			return sb.ToString();
		}

		/// <summary>
		/// Points every reference to this role at newobject instead. Remove followed by Add moves
		/// the reference to the end of each list. Remove drops only the first occurrence, so a
		/// duplicate entry keeps the old role.
		/// </summary>
		public override void UpdateReferences(ThreatModel tm, TMBaseObject newobject){
			foreach(Component c in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
			{	
				//The base object is an element in the collection
				if(c.Roles.Contains(this))
				{
					c.Roles.Remove(this);
					c.Roles.Add(newobject);
				}
				foreach(Object o in c.Objects)
				{
					if(o.Roles.Contains(this))
					{
						o.Roles.Remove(this);
						o.Roles.Add(newobject);
					}
				}	
			}
			//next look at the application data access control lists.
			foreach(ApplicationData ad in tm.ApplicationDecompositionGroup.ApplicationDataGroup.ApplicationData)
			{
				foreach(ConditionalAccessControl c in ad.ConditionalAccessControlsGroup.ConditionalAccessControls)
				{
					if(c.Role == this) 
					{
						// Throws InvalidCastException if newobject is not a Role.
						c.Role = (Role)newobject;
					}
				}
			}
			//next look at the use cases.
			foreach(ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				if(use.Roles.Contains(this)) 
				{
					use.Roles.Remove(this);
					use.Roles.Add(newobject);
				}
				foreach(Call c in use.Calls)
				if(c.Caller == this) 
				{
					c.Caller = newobject;
				}
			}
			//If the new object is a service role, then handle
			//the subordinate Identities
			if(newobject is ServiceRole)
			{
				// Identities are paired by index, so newobject must hold at least as many
				// identities, in the same order, as a Clone produces. A UserRole replacement
				// leaves the identities' references unchanged.
				for(int idx = 0; idx < this.Identities.Count; idx++)
					((Role)Identities[idx]).UpdateReferences(tm, (Identity)((ServiceRole)newobject).Identities[idx]);
			}
		}

		/// <summary>
		/// A pasted child is renamed before it is added. Any other operation or type returns null
		/// and changes nothing.
		/// </summary>
		public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj){
			if(oper == EnumAllowedOperations.Paste){
				if(obj.GetType() == myEditableChildrenType()){
					obj.Name = GetNewChildName(obj);
					this.Collection.Add(obj);
					return obj;
				}
			}
			return null;
		}
}
}
