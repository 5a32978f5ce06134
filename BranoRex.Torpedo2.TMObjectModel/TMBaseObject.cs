using System;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Base of every node of the threat model. The Guid is new for each object and is saved, so
	/// that references written as Guids can be linked again by resolveGuids after loading.
	/// </summary>
	[Serializable()]
	public abstract class TMBaseObject
	{
		private string mName = "";
		private Guid mGuid = Guid.NewGuid();
		private TMNodeType mNodeType = TMNodeType.NonEditable;

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public Guid Guid
		{
			get { return mGuid; }
			set { mGuid = value; }
		}

		public TMNodeType TMNodeType
		{
			get { return mNodeType; }
			set { mNodeType = value; }
		}

		/// <summary>
		/// Objects are the same item when their Guids are, so a list of a loaded model knows the
		/// items of another load of it, as MergeThreatModel needs.
		/// </summary>
		public override bool Equals(object obj)
		{
			TMBaseObject o = obj as TMBaseObject;
			return o != null && o.Guid == mGuid;
		}

		public override int GetHashCode()
		{
			return mGuid.GetHashCode();
		}

		public abstract Type myEditableChildrenType();

		public abstract bool resolveGuids(TMBaseObject tm);

		public abstract bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj);

		public abstract string ObjectsLocking(ThreatModel tm);

		/// <summary>
		/// A shallow copy under a new Guid.
		/// </summary>
		public virtual TMBaseObject Clone()
		{
			TMBaseObject c = (TMBaseObject)this.MemberwiseClone();
			c.Guid = Guid.NewGuid();
			return c;
		}

		public virtual void UpdateReferences(ThreatModel tm, TMBaseObject newobject)
		{
		}

		public virtual TMBaseObject PerformOperation(EnumAllowedOperations oper, TMBaseObject obj)
		{
			return null;
		}

		/// <summary>
		/// The name on one line, with line breaks turned into spaces, cut to maxLength characters.
		/// </summary>
		public string getSingleLineDisplayName(int maxLength)
		{
			string s = mName.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
			if (s.Length > maxLength)
				s = s.Substring(0, maxLength);
			return s;
		}
	}
}
