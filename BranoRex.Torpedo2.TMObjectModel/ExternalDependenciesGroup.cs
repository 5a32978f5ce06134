/*
 * Holds a threat model's external dependencies in a fixed, non-editable group node that can't be
 * copied, cut, deleted or moved. IsOperationAllowed admits pastes of ExternalDependency or
 * Component objects only, and PerformOperation carries them out: a Component becomes a new
 * ExternalDependency with its fields copied, while an ExternalDependency is added as it is. Either
 * way the child is renamed through GetNewChildName before it joins the collection.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	public class ExternalDependenciesGroup : TMObjectCollection
	{
		public ExternalDependenciesGroup(){
			this.Name = "External Dependencies Group";
			this.TMNodeType = TMNodeType.NonEditable;
		}

		[XmlArrayItem(typeof(ExternalDependency))]
		public IList ExternalDependencies{get{return this.Collection;}}

		public override Type myEditableChildrenType() {
			return typeof(ExternalDependency);
		}

		public override bool resolveGuids(TMBaseObject tm) {
			return true;
		}

		public override string GetChildName(){
			return "External Dependency";
		}

		public override object NewChild(){
			return new ExternalDependency();
		}

		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj){
			switch(oper){
				case EnumAllowedOperations.Copy:
					return false;
				case EnumAllowedOperations.Cut:
					return false;
				case EnumAllowedOperations.Delete:
					return false;
				case EnumAllowedOperations.HaveChildren:
					return true;
				case EnumAllowedOperations.Move:
					return false;
				case EnumAllowedOperations.Paste:
					if((obj is ExternalDependency)
						|| (obj is Component))
						return true;
					return false;
				default:
					return false;
			}
		}

		public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj){
			ExternalDependency ed;
			if(oper == EnumAllowedOperations.Paste){
				if(obj is Component){
					ed = new ExternalDependency();
					ed.Name = ((Component)obj).Name;
					ed.Description = ((Component)obj).Description;
					ed.IsDatastore = ((Component)obj).IsDatastore;
					ed.Type = ((Component)obj).Type;
					// The name copied from the component is overwritten here by GetNewChildName,
					// which is called with the dependency that already carries that name.
					ed.Name = GetNewChildName(ed);
					this.Collection.Add(ed);
					return ed;
				}
				if(obj is ExternalDependency){
					obj.Name = GetNewChildName(obj);
					this.Collection.Add(obj);
					return obj;
				}
			}
			// Any other operation, or a paste of another type, adds nothing and returns null.
			return null;
		}

		public override string ObjectsLocking(ThreatModel tm){
			return null;
		}
	}
}
