using System;
using System.Text;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// A relevancy of the attack library that components and objects are tagged with.
	/// </summary>
	public class Relevancy : TMBaseObject
	{
		public Relevancy()
		{
			this.Name = "Relevancy";
			this.TMNodeType = TMNodeType.Editable;
		}

		public override Type myEditableChildrenType()
		{
			return null;
		}

		public override bool resolveGuids(TMBaseObject tm)
		{
			return true;
		}

		/// <summary>
		/// Delete is refused while a component or an object is tagged with the relevancy.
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
			StringBuilder sb = new StringBuilder();
			foreach (Component c in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
			{
				if (c.Relevancies.Contains(this))
				{
					sb.Append("Component: "); sb.Append(c.Name); sb.Append("\r\n");
				}
				foreach (Object o in c.Objects)
				{
					if (o.Relevancies.Contains(this))
					{
						sb.Append("Object: "); sb.Append(o.Name); sb.Append("\r\n");
					}
				}
			}
			return sb.ToString();
		}
	}
}
