using System;
using System.Collections;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// A node with ordered children. Collection is not saved itself; each subclass saves it
	/// through a typed list property such as ComponentsGroup.Components.
	/// </summary>
	[Serializable()]
	public abstract class TMObjectCollection : TMBaseObject
	{
		private ArrayList arChildren = new ArrayList();

		public TMObjectCollection()
		{
		}

		[XmlIgnore]
		public ArrayList Collection
		{
			get { return arChildren; }
		}

		public void Add(TMBaseObject item)
		{
			arChildren.Add(item);
		}

		/// <summary>
		/// The child with this Guid, or null when there is none.
		/// </summary>
		public TMBaseObject Get(Guid guid)
		{
			foreach (TMBaseObject o in arChildren)
			{
				if (o.Guid == guid)
					return o;
			}
			return null;
		}

		public bool Contains(Guid guid)
		{
			return Get(guid) != null;
		}

		/// <summary>
		/// The copy gets a clone of each child, in the same order.
		/// </summary>
		public override TMBaseObject Clone()
		{
			TMObjectCollection c = (TMObjectCollection)base.Clone();
			c.arChildren = new ArrayList();
			foreach (TMBaseObject o in arChildren)
				c.Add(o.Clone());
			return c;
		}

		public virtual string GetChildName()
		{
			return null;
		}

		public virtual object NewChild()
		{
			return null;
		}

		/// <summary>
		/// obj's own name when no child has it yet, otherwise that name followed by the first
		/// free " (2)", " (3)", ...
		/// </summary>
		public string GetNewChildName(TMBaseObject obj)
		{
			string name = obj.Name;
			for (int i = 2; NameUsed(name); i++)
				name = obj.Name + " (" + i + ")";
			return name;
		}

		private bool NameUsed(string name)
		{
			foreach (TMBaseObject o in arChildren)
			{
				if (o.Name == name)
					return true;
			}
			return false;
		}
	}
}
