using System;
using System.Text;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// A piece of data the application holds, with the access control list that says which roles
	/// may create, read, update or delete it.
	/// </summary>
	public class ApplicationData : TMBaseObject
	{
		private ConditionalAccessControlGroup _conditionalAccessControlsGroup;

		public ApplicationData()
		{
			this.Name = "Application Data";
			this.TMNodeType = TMNodeType.Editable;
			_conditionalAccessControlsGroup = new ConditionalAccessControlGroup();
		}

		public ConditionalAccessControlGroup ConditionalAccessControlsGroup
		{
			get{return _conditionalAccessControlsGroup;}
			set{_conditionalAccessControlsGroup = value;}
		}

		public override Type myEditableChildrenType()
		{
			return null;
		}

		/// <summary>
		/// Links each access rule to its role.
		/// </summary>
		public override bool resolveGuids(TMBaseObject tm)
		{
			bool blnAll = true;
			foreach (ConditionalAccessControl c in _conditionalAccessControlsGroup.Collection)
			{
				if (!c.resolveGuids(tm))
					blnAll = false;
			}
			return blnAll;
		}

		/// <summary>
		/// Delete is refused while a component, an object, a use case or a call uses the data.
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
				if (c.ApplicationData.Contains(this))
				{
					sb.Append("Component: "); sb.Append(c.Name); sb.Append("\r\n");
				}
				foreach (Object o in c.Objects)
				{
					if (o.ApplicationData.Contains(this))
					{
						sb.Append("Object: "); sb.Append(o.Name); sb.Append("\r\n");
					}
				}
			}
			foreach (ApplicationUseCase use in tm.ApplicationUseCasesGroup.ApplicationUseCases)
			{
				if (use.ApplicationData == this)
				{
					sb.Append("Use Case: "); sb.Append(use.Name); sb.Append("\r\n");
				}
				foreach (Call c in use.Calls)
				{
					if (c.DataSent.Contains(this) || c.DataRecieved.Contains(this))
					{
						sb.Append("Call: "); sb.Append(c.Name); sb.Append("\r\n");
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// The copy gets its own copies of the access rules.
		/// </summary>
		public override TMBaseObject Clone()
		{
			ApplicationData c = (ApplicationData)base.Clone();
			c.ConditionalAccessControlsGroup = (ConditionalAccessControlGroup)_conditionalAccessControlsGroup.Clone();
			return c;
		}
	}
}
