using System;
using System.Xml.Serialization;
using Torpedo = BranoRex.Torpedo2.TMObjectModel;

namespace BranoRex.Torpedo2.TMObjectModel
{
	/// <summary>
	/// Library of attack patterns and relevancies.
	/// </summary>
	public class AttackPatternLibrary : TMBaseObject
	{
		AttacksGroup mAttacksGrp;
		RelevanciesGroup mRelGrp;
		
		#region [Private Methods]
		public AttackPatternLibrary()
		{
			Name = "Attack Library";
			this.TMNodeType = Torpedo.TMNodeType.NonEditable;
			mAttacksGrp = new AttacksGroup();
			mRelGrp = new RelevanciesGroup();
		}

		#endregion

		#region [Public Methods]

		///<summary>
		/// The library of attack patterns
		///</summary>
		public AttacksGroup Attacks
		{
			get
			{
				return mAttacksGrp;
			}
			set
			{
				mAttacksGrp = value;
			}
		}


		///<summary>
		/// The library of relevancies
		///</summary>
		public RelevanciesGroup Relevancies
		{
			get
			{
				return mRelGrp;
			}
			set
			{
				mRelGrp = value;
			}
		}

		/// <summary>
		/// The library refuses every operation, including any value not listed.
		/// </summary>
		public override bool IsOperationAllowed(EnumAllowedOperations oper, ThreatModel tm, TMBaseObject obj)
		{
			switch (oper)
			{
				case EnumAllowedOperations.Copy:
					return false;
				case EnumAllowedOperations.Cut:
					return false;
				case EnumAllowedOperations.Delete:
					return false;
				case EnumAllowedOperations.HaveChildren:
					return false;
				case EnumAllowedOperations.Move:
					return false;
				case EnumAllowedOperations.Paste:
					return false;
			}
			return false;
		}
        #endregion
	 
        public override Type myEditableChildrenType()
        {
            return null;
        }

        /// <summary>
        /// Passes the library itself rather than the model, and reports the attacks' result.
        /// </summary>
        public override bool resolveGuids(TMBaseObject tm)
        {
            return mAttacksGrp.resolveGuids(this);
        }
	

		/// <summary>
		/// Returns null, unlike the empty string that the other types return when nothing locks.
		/// </summary>
		public override string ObjectsLocking(ThreatModel tm)
		{
			return null;
		}
	}
}
