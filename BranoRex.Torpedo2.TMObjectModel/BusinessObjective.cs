using System;
using System.Text;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// A business objective that use cases are a part of.
	/// </summary>
	public class BusinessObjective : TMBaseObject
	{
		public BusinessObjective()
		{
			this.Name = "Business Objective";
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
		/// Delete is refused while a use case names the objective.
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
			foreach (ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				if (use.BusinessObjectives.Contains(this))
				{
					sb.Append("Use Case: "); sb.Append(use.Name); sb.Append("\r\n");
				}
			}
			return sb.ToString();
		}
	}
}
