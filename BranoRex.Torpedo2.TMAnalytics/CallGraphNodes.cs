/*
 * Groups a left and a right untyped ArrayList, both created empty by the constructor; the
 * properties return the live lists, and their setters can replace them, even with null.
 */
using System.Collections;
using BranoRex.Torpedo2.TMObjectModel;
namespace BranoRex.Torpedo2.TMAnalytics
{
	public class CallGraphNodes
	{
		private ArrayList arLeftNodes;
		private ArrayList arRightNodes;
		
		public CallGraphNodes()
		{
			arLeftNodes = new ArrayList();
			arRightNodes = new ArrayList();
		}
		
		public ArrayList LeftNodes
		{			
			get
			{
				return arLeftNodes;
			}
			set
			{
				arLeftNodes = value;
			}
		}

		public ArrayList RightNodes
		{						
			get
			{
				return arRightNodes;
			}
			set
			{
				arRightNodes = value;
			}
		}
	}
}
