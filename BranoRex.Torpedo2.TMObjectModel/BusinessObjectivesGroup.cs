using System;
using System.Collections;
using System.Xml.Serialization;


namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Container class for Business objectives.
	/// </summary>
	/// 
	public class BusinessObjectivesGroup : TMObjectCollection
	{
		// This property is not used by the tree view control! it is used only to provide
		// nice XML tags when serializing the collection.
		[XmlArrayItem(typeof(BusinessObjective))]
		public IList BusinessObjectives
		{
			get{return Collection;}
		}
		
		/// <summary>
		/// Initialize the object with the appropriate descriptions.
		/// </summary>
		public BusinessObjectivesGroup():base()
		{
			this.Name="Business Objectives"; // Initialize group name
			TMNodeType = TMNodeType.NonEditable;
		}
		public override string GetChildName()
		{
			return "Business Objective";
		}
		public override Type myEditableChildrenType()
		{
			return typeof(BusinessObjective);
		}

		public override object NewChild()
		{
			return new BusinessObjective();
		}
		public override bool resolveGuids(TMBaseObject tm)
		{
			// Business objectives are not resolved here, and the call always reports success.
			return true;
		}
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			// The group itself can never be copied, cut, deleted or moved. It takes children, and
			// it accepts a paste only of a BusinessObjective.
			switch(oper)
			{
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
					if(obj is BusinessObjective)
						return true;
					else
						return false;
				default:
					return false;
			}
		}
		public override string ObjectsLocking(ThreatModel tm)
		{
			return null;	
		}

		public override TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
		{
			// A paste is added only if the object's type is exactly BusinessObjective, and it is
			// named by GetNewChildName. Anything else returns null.
			if(oper==EnumAllowedOperations.Paste)
				if(obj.GetType()==myEditableChildrenType())
					{
						obj.Name=GetNewChildName(obj);
						Collection.Add(obj);
						return obj;
					}
			return null;
		}
	}
}
