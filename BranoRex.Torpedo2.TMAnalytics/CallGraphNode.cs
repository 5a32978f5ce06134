/*
 * Holds one call-graph entry, pairing a TMBaseObject with an integer level and a graph vertex, all
 * exposed as plain read-write properties with no checks.
 */
using BranoRex.Torpedo2.TMObjectModel;

namespace BranoRex.Torpedo2.TMAnalytics
{
	public class CallGraphNode
	{
		
        private TMBaseObject mObject;
		/// <summary>
		/// Starts at -1 until a caller assigns Level.
		/// </summary>
		private int iLevel =-1;
		private GraphControl.Vertex oVertex=null;

		public CallGraphNode()
		{
						
		}
		public int Level 
		{
			get
			{
				return iLevel;
			}
			set
			{
				iLevel = value;
			}
		}
		public  TMBaseObject  TMObject 
		{
			get
			{
				return mObject;
			}
			set
			{
				mObject = value;
			}
		}

		public GraphControl.Vertex Vertex
		{
			get
			{
				return oVertex;
			}
			set
			{
				oVertex = value;
			}
		}

	}
}
