using System;
using System.Collections;
using BranoRex.Torpedo2.TMObjectModel;

namespace BranoRex.Torpedo2.TMAnalytics
{
	#region LinkedListNode 

	/// <summary>
	/// This class defines a node in a doubly linked linked list.
	/// If its prev variable is null, means this node is the beginning node
	/// in the linked list, and similarlly its next variable is null, means
	/// it is the end node.
	/// </summary>
	public class LinkedListNode
	{
		public LinkedListNode()
		{
		}

		/// <summary>
		/// A null link is not stored, so a starting node begins with an empty Links list.
		/// </summary>
		public LinkedListNode(TMBaseObject c, string action, int ilevel, LinkedListNode link)
		{
			mComp = c;
			mAction = action;
			if (link != null)
			arList.Add(link);
			level = ilevel;
		}

		private ArrayList arList = new ArrayList();
		private TMBaseObject mComp = null;
		private GraphControl.Vertex v = null;
		private string mAction;
		private int level;

		#region Interface

		public GraphControl.Vertex Vertex
		{
			set { v = value; }
			get { return v; }
		}

		public ArrayList Links
		{
			set { arList = value; }
			get { return arList; }
		}

		public TMBaseObject Component
		{
			set { mComp = value; }
			get { return mComp; }
		}
		public string Action
		{
			get{return mAction;}
			set{mAction=value;}
		}

		public int Level
		{
			get{return level;}
			set{level=value;}
		}
	
		#endregion
	}

	#endregion

	#region class LinkedListNodes

	/// <summary>
	/// Keeps at most one node per component and level, so the same component may appear once at
	/// each depth.
	/// </summary>
	public class LinkedListNodes : ArrayList
	{
		public LinkedListNodes()
		{
		}

		/// <summary>
		/// This function overided the ArrayList.Contains(), in order to prevent
		/// the same item being added into this list.
		/// </summary>
		/// <param name="item">An object to be checked if it has been already
		/// existed in the list.</param>
		public override bool Contains(object item)
		{
			bool bv = false;

			if(item != null && item is LinkedListNode)
			{
				foreach(LinkedListNode node in this)
				{
					// A match on component and level is not enough: every link of the item must
					// already be among the stored node's links, otherwise false is returned. Only
					// the first node with that component and level is checked.
					if(node.Component == ((LinkedListNode)item).Component &&
						node.Level == ((LinkedListNode)item).Level)
					{
						bv = true;
						foreach(LinkedListNode o in ((LinkedListNode)item).Links)
						{
							if(!node.Links.Contains(o))
							{
								bv = false;
							}
						}
						break;
					}
				}
			}

			return bv;
		}


		// Need to check if this component already has a node constracted,
		// since duplicate nodes will cause problem by graphing fuction
		public LinkedListNode GetLinkNode(TMBaseObject comp, int level)
		{
			LinkedListNode node = null;
			// The component is compared by reference, so two distinct objects describing the same
			// component count as different nodes.
			foreach(LinkedListNode n in this)
			{
				if(n.Component == comp && n.Level == level)
				{
					node = n;
					break;
				}
			}
			return node;
		}

		public int GetMaxLevel()
		{
			// Starts at zero, so an empty list, or one holding only negative levels, reports 0.
			int maxLevel = 0;
			foreach(LinkedListNode node in this)
			{
				if(maxLevel < node.Level)
				{
					maxLevel = node.Level;
				}
			}
			return maxLevel;
		}

		/// <summary>
		/// Overrided the default ArrayList.IndexOf(), return the index of
		/// the item in the list based on the same component and the level.
		/// Multiple links could be found at the same level to one component.
		/// </summary>
		/// <param name="item">LinkedListNode</param>
		/// <returns>Index of the item.</returns>
		public override int IndexOf(object item)
		{
			int i = 0;
			for(i = 0; i < Count; ++i)
			{
				// Any entry or argument that is not a LinkedListNode, including a null item, is
				// skipped by the empty catch and the search goes on.
				try
				{
					LinkedListNode ln = (LinkedListNode)this[i];
					if(ln.Component == ((LinkedListNode)item).Component &&
						ln.Level == ((LinkedListNode)item).Level)
					{
						break;
					}
				}
				catch
				{
				}
			}
			// When no match is found the loop ends with i equal to Count, and -1 is returned.
			return i < Count ? i : -1;
		}



		/// <summary>
		/// Overrided the default ArrayList.Add method, in order to update links of
		/// a node if the same node is already existed in the list.
		/// </summary>
		/// <param name="value">LinkedListNode</param>
		/// <returns></returns>
		public override int Add(object value)								
		{
			if(value is LinkedListNode)
			{
				LinkedListNode node = (LinkedListNode)value;
				
				LinkedListNode oldNode =
					GetLinkNode(node.Component, node.Level);

				if(oldNode != null)
				{
					// A duplicate (same component and level) is never stored; its links are
					// appended to the stored node, so the stored node's Links may then hold
					// repeated entries. Returns -1 both here and for non-node values.
					oldNode.Links.AddRange(node.Links);
					return -1;
				}
				else
				{
					return base.Add(value);
				}
			}
			else               
				return -1;
		}
	}
	#endregion

	#region class LinkedCallNodes 

	/// <summary>
	/// Keeps at most one node per component regardless of level, so a component reached at several
	/// depths keeps the level of its first added node.
	/// </summary>
	public class LinkedCallNodes : ArrayList
	{
		public LinkedCallNodes()
		{
		}

		/// <summary>
		/// This function overided the ArrayList.Contains(), in order to prevent
		/// the same item being added into this list.
		/// </summary>
		/// <param name="item">An object to be checked if it has been already
		/// existed in the list.</param>
		public override bool Contains(object item)
		{
			bool bv = false;

			if(item != null && item is LinkedListNode)
			{
				foreach(LinkedListNode node in this)
				{
					// Matches on component only and ignores links and level, unlike the per-level
					// list.
					if(node.Component == ((LinkedListNode)item).Component)
					{
						bv = true;
						break;
					}
				}
			}

			return bv;
		}


		// Need to check if this component already has a node constracted,
		// since duplicate nodes will cause problem by graphing fuction
		public LinkedListNode GetLinkNode(TMBaseObject comp, int level)
		{
			LinkedListNode node = null;
			foreach(LinkedListNode n in this)
			{
				if(n.Component == comp && n.Level == level)
				{
					node = n;
					break;
				}
			}
			return node;
		}

		public LinkedListNode GetLinkNode(TMBaseObject comp)
		{
			LinkedListNode node = null;
			foreach(LinkedListNode n in this)
			{
				if(n.Component == comp)
				{
					node = n;
					break;
				}
			}
			return node;
		}

		/////////Gets maximum # of levels. Takes for instance the longest links to a component
		///From one of the components in one of the flows 
		public int GetMaxLevel()
		{
			int maxLevel = 0;
			foreach(LinkedListNode node in this)
			{
				if(maxLevel < node.Level)
				{
					maxLevel = node.Level;
				}
			}
			return maxLevel;
		}
		

		/// <summary>
		/// Overrided the default ArrayList.IndexOf(), return the index of
		/// the item in the list based on the same component.
		/// </summary>
		/// <param name="item">LinkedListNode</param>
		/// <returns>Index of the item.</returns>
		public override int IndexOf(object item)
		{
			int i = 0;
			for(i = 0; i < Count; ++i)
			{
				try
				{
					LinkedListNode ln = (LinkedListNode)this[i];
					// A non-node entry or argument throws here and the exception is rethrown; no
					// match returns -1.
					if(ln.Component == ((LinkedListNode)item).Component)
					{
						break;
					}
				}
				catch(Exception e)
				{
					throw e;
				}
			}
			return i < Count ? i : -1;
		}



		/// <summary>
		/// Overrided the default ArrayList.Add method, in order to update links of
		/// a node if the same node is already existed in the list.
		/// </summary>
		/// <param name="value">LinkedListNode</param>
		/// <returns></returns>
		public override int Add(object value)								
		{
			if(value is LinkedListNode)
			{
				LinkedListNode node = (LinkedListNode)value;
				
				// Matching by component alone means a later node at a deeper level only adds its
				// links and does not change the stored Level.
				LinkedListNode oldNode =
					GetLinkNode(node.Component);

				if(oldNode != null)
				{
					oldNode.Links.AddRange(node.Links);
					return -1;
				}
				else
				{
					return base.Add(value);
				}
			}
			else               
				return -1;
		}
	}

	#endregion
}
