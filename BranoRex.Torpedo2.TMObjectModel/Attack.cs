/*
 * Models one attack pattern as an editable node whose children are Vulnerability objects;
 * Vulnerabilities exposes the same list as Collection for XML. Its delete check asks every
 * vulnerability for its own lock list and joins the names of those that report one.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// An attack pattern of the library. Its children are the vulnerabilities it exploits.
	/// </summary>
	public class Attack : TMObjectCollection
	{
		public Attack()
		{
			this.Name = "Attack";
			this.TMNodeType = TMNodeType.Editable;
		}

		[XmlArrayItem(typeof(Vulnerability))]
		public IList Vulnerabilities
		{
			get { return this.Collection; }
		}

		public override Type myEditableChildrenType()
		{
			return typeof(Vulnerability);
		}

		public override string GetChildName()
		{
			return "Vulnerability";
		}

		public override object NewChild()
		{
			return new Vulnerability();
		}

		public override bool resolveGuids(TMBaseObject tm)
		{
			// Returns true without visiting the vulnerabilities, so none of them is linked from
			// here.
			return true;
		}

		/// <summary>
		/// Delete is refused while any of its vulnerabilities refuses its own deletion.
		/// </summary>
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			switch (oper)
			{
				case EnumAllowedOperations.Copy: return true;
				// Delete holds only while the joined lock list is empty. Paste and any operation
				// not listed fall through to false.
				case EnumAllowedOperations.Delete: return ObjectsLocking(tm) == "";
				case EnumAllowedOperations.HaveChildren: return true;
				case EnumAllowedOperations.Move: return true;
				default: return false;
			}
		}

		public override string ObjectsLocking(ThreatModel tm)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Vulnerability v in Collection)
			{
				// Example: with vulnerabilities A and B where only B reports a lock, the result is
				// "Vulnerability: B\r\n" and Delete is refused.
				if (v.ObjectsLocking(tm) != "")
				{
					sb.Append("Vulnerability: "); sb.Append(v.Name); sb.Append("\r\n");
				}
			}
			return sb.ToString();
		}
	}
}
